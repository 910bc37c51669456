using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions
{
    /// <summary>
    /// Puts the layout of the screen in the action's lock scope back to the screen's default:
    /// the screen's view model makes its default layout model, the views of the scope restore
    /// their columns and layout from it, and then are told the layout was restored.
    /// </summary>
    public abstract class RestoreLayoutActionBase : DirectActionBase
    {
        protected RestoreLayoutActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        public override void OnExecute()
        {
            var viewModelRequest = new GetViewModelClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(viewModelRequest, true);

            var viewModel = viewModelRequest.ViewModel;
            var viewId = viewModel?.GetViewId();
            if (viewModel is IHaveUserSettings userSettings && viewId.HasValue)
            {
                var defaultLayout = userSettings.CreateDefaultLayoutModel(viewId.Value);
                ClientEventBroker.PublishClientRequest(new RestoreDynamicColumnsClientRequest(LockScope, defaultLayout, restoreLayout: true), false);
            }

            ClientEventBroker.PublishClientMessage(new LayoutRestoredClientMessage(LockScope));
        }
    }
}
