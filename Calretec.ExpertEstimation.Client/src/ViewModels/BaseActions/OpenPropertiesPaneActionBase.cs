/*
 * Publishes a ShowPropertiesPaneClientRequest for the action's lock scope and reads nothing back;
 * the screen that handles the request does the showing.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    /// <summary>
    /// Shows the properties pane of the screen in the action's lock scope; the screen answers
    /// ShowPropertiesPaneClientRequest.
    /// </summary>
    public abstract class OpenPropertiesPaneActionBase : ReadyAwareDirectActionBase
    {
        private readonly IClientEventBroker _clientEventBroker;

        protected OpenPropertiesPaneActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void OnExecute()
        {
            // No result is checked, so an unanswered request ends the action with no visible
            // effect.
            _clientEventBroker.PublishClientRequest(new ShowPropertiesPaneClientRequest(LockScope));
        }
    }
}
