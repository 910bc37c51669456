/*
 * Two result kinds: Decimal is 0 and Percentage is 1.
 */
namespace Calretec.ExpertEstimation.Enums.Metrics
{
	public enum MetricResultType
	{
		Decimal,
		Percentage
	}
}
