/*
 * Changes a parent schedule item's state by publishing requests on the client event broker, with
 * subclasses picking the target state through StateToChangeTo. When run, it commits the grid edit
 * and then takes one of two paths. If the state changes, it asks for the estimate to be saved
 * together with the new state and announces the change. If the parent already has that state, it
 * asks for the lock scope to be closed instead. Because of that second path, the already-in-state
 * reason from the base class is filtered out of the failure reasons.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem
{
    /// <summary>
    /// Runs in the background with this progress text and blocks user interaction while it runs.
    /// </summary>
    [ExecutesInBackground("Changing schedule item state...", AllowInteraction = false)]
    public abstract class LegacyParentScheduleItemStateActionBase : ParentScheduleItemStateActionBase
    {
        private readonly IUserSettingsProvider _userSettingsProvider;

        protected LegacyParentScheduleItemStateActionBase(
            IClientEventBroker clientEventBroker,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IUserSettingsProvider userSettingsProvider)
            : base(clientEventBroker, directCostScheduleCommandService, overheadCostScheduleCommandService, securityProvider, productEditionProvider)
        {
            _userSettingsProvider = userSettingsProvider;
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // Passes through every base reason except ScheduleItemAlreadyInState. A parent
                // already in the target state is handled in OnExecute by closing, rather than
                // being reported as a failure.
                foreach (var reason in base.CanExecuteFailedReasons.Where(r => r != Properties.Resources.ScheduleItemAlreadyInState))
                {
                    yield return reason;
                }
            }
        }

        protected override bool CloseAfterExecution()
        {
            return _userSettingsProvider.GetSetting(m => m.Options)
                                        .CostEstimateOptions.CloseWindowWhenParentIsFinishedOrChecked;
        }

        public override void OnExecute()
        {
            // Published first, so the grid edit is committed before the save or close request that
            // follows.
            ClientEventBroker.PublishClientRequest(new CommitGridEditClientRequest(LockScope));

            if (CurrentParentState != StateToChangeTo)
            {
                // Save the estimate and update the state
                ClientEventBroker.PublishClientRequest(new SaveEstimateAndParentStateRequest(LockScope, new ChangeScheduleItemState(StateToChangeTo), CloseAfterExecution()));
                // Sent after the save request, and only on the path where the state actually
                // changes.
                ClientEventBroker.PublishClientMessage(new ParentStateChangedClientMessage<CostScheduleItemState>(LockScope, StateToChangeTo));
            }
            else
            {
                // Close this estimate
                ClientEventBroker.PublishClientRequest(new CloseLockScopeClientRequest(LockScope));
            }
        }
    }
}
