/*
 * Adds a settable resource name on top of the resource id.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IHaveAResource : IHaveAResourceId
	{
		string ResourceName { get; set; }
	}
}
