/*
 * Four alert levels with default underlying values Information 0, Success 1, Warning 2, Error 3.
 */
namespace Calretec.ExpertEstimation
{
	public enum AlertSeverity
	{
		Information,
		Success,
		Warning,
		Error
	}
}
