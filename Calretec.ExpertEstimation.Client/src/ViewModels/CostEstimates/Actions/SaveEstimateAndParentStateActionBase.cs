using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Save of an estimate whose parent (schedule item or group resource) has a state. The state
    /// the parent is in is remembered from the screen's parent state messages; when the parent is
    /// complete (IsComplete) the estimate is saved with that state, so the screen keeps the
    /// parent's state together with the saved lines.
    /// </summary>
    public abstract class SaveEstimateAndParentStateActionBase : SaveActionBase,
        IHandle<ParentStateClientMessage<ResourceState>>,
        IHandle<ParentStateChangedClientMessage<ResourceState>>,
        IHandle<ParentStateClientMessage<CostScheduleItemState>>,
        IHandle<ParentStateChangedClientMessage<CostScheduleItemState>>
    {
        protected SaveEstimateAndParentStateActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// The parent's current state as a state change; null until the screen has told it.
        /// </summary>
        protected IChangeItemState StateChange { get; private set; }

        /// <summary>
        /// Whether the parent's state (StateChange) marks it complete.
        /// </summary>
        protected abstract bool IsComplete { get; }

        public override bool DoSave()
        {
            var request = new CostEstimateSaveClientRequest(LockScope, IsComplete ? StateChange : null);
            ClientEventBroker.PublishClientRequest(request, false);
            return request.IsHandled && !request.Cancel;
        }

        public void Handle(ParentStateClientMessage<ResourceState> message) => SetState(message.ScopeId, new ChangeGroupResourcetemState(message.State));

        public void Handle(ParentStateChangedClientMessage<ResourceState> message) => SetState(message.ScopeId, new ChangeGroupResourcetemState(message.NewState));

        public void Handle(ParentStateClientMessage<CostScheduleItemState> message) => SetState(message.ScopeId, new ChangeScheduleItemState(message.State));

        public void Handle(ParentStateChangedClientMessage<CostScheduleItemState> message) => SetState(message.ScopeId, new ChangeScheduleItemState(message.NewState));

        private void SetState(System.Guid scopeId, IChangeItemState stateChange)
        {
            if (scopeId != LockScope)
            {
                return;
            }

            StateChange = stateChange;
            NotifyCanExecuteChanged();
        }
    }
}
