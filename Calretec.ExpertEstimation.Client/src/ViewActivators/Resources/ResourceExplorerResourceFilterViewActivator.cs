using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewActivators.Resources
{
    /// <summary>
    /// Opens the resource explorer (or brings the open one forward) showing only the resources of
    /// the context; the context itself is handed to the screen, so no named parameters are needed.
    /// </summary>
    public class ResourceExplorerResourceFilterViewActivator : ContextualViewActivator<ResourceExplorerResourceFilterActivationContext, ResourceExplorerViewModel>
    {
        public ResourceExplorerResourceFilterViewActivator(IClientEventBroker clientEventBroker)
            : base(clientEventBroker)
        {
        }

        protected override ViewRequestParameter[] CreateParameters(ResourceExplorerResourceFilterActivationContext context)
        {
            return new ViewRequestParameter[0];
        }
    }
}
