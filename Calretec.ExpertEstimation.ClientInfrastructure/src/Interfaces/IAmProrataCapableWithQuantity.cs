/*
 * Adds a nullable new quantity plus the schedule name and line number.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IAmProrataCapableWithQuantity : IAmProrataCapable
	{
		decimal? NewQuantity { get; }
		string ScheduleName { get; }
		int LineNumber { get; }
	}
}
