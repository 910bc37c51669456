/*
 * Takes an activation context to activate a view; the existing-window flag defaults to false.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext
{
	public interface IContextActivator
	{
		void ActivateViewForContext(IActivationContext context, bool openResultsInExistingWindow = false);
	}
}
