using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem
{
    /// <summary>
    /// Changes the state (unfinished, checked, finished) of the schedule item whose estimate is
    /// open: the estimate is saved together with the new state, and the screen may close after.
    /// The parent's current state arrives as broker messages.
    /// </summary>
    public abstract class ParentScheduleItemStateActionBase : ReadOnlyAwareDirectActionBase, ClientInfrastructure.Ribbon.Abstracts.ICheckButtonAction,
        IHandle<ParentStateClientMessage<CostScheduleItemState>>,
        IHandle<ParentStateChangedClientMessage<CostScheduleItemState>>
    {
        protected ParentScheduleItemStateActionBase(IClientEventBroker clientEventBroker,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            DirectCostScheduleCommandService = directCostScheduleCommandService;
            OverheadCostScheduleCommandService = overheadCostScheduleCommandService;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected IDirectCostScheduleCommandService DirectCostScheduleCommandService { get; }

        protected IOverheadCostScheduleCommandService OverheadCostScheduleCommandService { get; }

        /// <summary>
        /// The parent schedule item's state as last reported for this scope.
        /// </summary>
        protected CostScheduleItemState CurrentParentState { get; private set; }

        protected abstract CostScheduleItemState StateToChangeTo { get; }

        /// <summary>
        /// Whether the estimate closes once the state was changed; not by default.
        /// </summary>
        protected virtual bool CloseAfterExecution() => false;

        /// <summary>
        /// Ticked when the parent already has the state this action sets.
        /// </summary>
        public bool IsChecked
        {
            get => CurrentParentState == StateToChangeTo;
            // The state always comes from the parent; the setter only makes bindings read it again.
            set => NotifyOfPropertyChange(nameof(IsChecked));
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (CurrentParentState == StateToChangeTo)
                {
                    yield return Properties.Resources.ScheduleItemAlreadyInState;
                }
            }
        }

        public override void OnExecute()
        {
            // Pending grid edits are committed first, so they are part of the save.
            ClientEventBroker.PublishClientRequest(new CommitGridEditClientRequest(LockScope));
            ClientEventBroker.PublishClientRequest(new SaveEstimateAndParentStateRequest(LockScope,
                new ChangeScheduleItemState(StateToChangeTo), CloseAfterExecution()));
            ClientEventBroker.PublishClientMessage(new ParentStateChangedClientMessage<CostScheduleItemState>(LockScope, StateToChangeTo));
        }

        public void Handle(ParentStateClientMessage<CostScheduleItemState> message)
        {
            if (message.ScopeId == LockScope)
            {
                SetCurrentParentState(message.State);
            }
        }

        public void Handle(ParentStateChangedClientMessage<CostScheduleItemState> message)
        {
            if (message.ScopeId == LockScope)
            {
                SetCurrentParentState(message.NewState);
            }
        }

        private void SetCurrentParentState(CostScheduleItemState state)
        {
            CurrentParentState = state;
            NotifyOfPropertyChange(nameof(IsChecked));
            NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// Sets the parent schedule item back to unfinished.
    /// </summary>
    public abstract class UnfinishParentScheduleItemActionBase : ParentScheduleItemStateActionBase
    {
        protected UnfinishParentScheduleItemActionBase(IClientEventBroker clientEventBroker,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, directCostScheduleCommandService, overheadCostScheduleCommandService, securityProvider, productEditionProvider)
        {
        }

        protected override CostScheduleItemState StateToChangeTo => CostScheduleItemState.Unfinished;
    }
}
