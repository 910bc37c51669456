using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Saves the edited cost estimate through its screen; editing ends only when the screen
    /// handled the save and did not cancel it (e.g. on failed validation).
    /// </summary>
    public abstract class SaveActionBase : SaveEditActionBase
    {
        protected SaveActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        public override bool DoSave()
        {
            var request = new CostEstimateSaveClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, false);
            return request.IsHandled && !request.Cancel;
        }
    }

    /// <summary>
    /// Saves the estimate of a cost schedule item.
    /// </summary>
    public abstract class ScheduleItemSaveActionBase : SaveActionBase
    {
        protected ScheduleItemSaveActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }

    /// <summary>
    /// Saves the estimate and closes its screen once saved.
    /// </summary>
    public abstract class SaveAndCloseActionBase : SaveActionBase
    {
        protected SaveAndCloseActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        private bool _saved;

        public override bool DoSave()
        {
            _saved = base.DoSave();
            return _saved;
        }

        public override void OnExecute()
        {
            _saved = false;
            base.OnExecute();

            // Closed only after editing has ended with the save.
            if (_saved)
            {
                ClientEventBroker.PublishClientRequest(new CloseLockScopeClientRequest(LockScope), false);
            }
        }
    }
}
