/*
 * Edit action for schedule-item question defines that adds one more reason it cannot execute: a
 * read-only state of the parent cost schedule item. It tracks that state from two broker messages,
 * one carrying the current state and one carrying a changed state, and calls
 * NotifyCanExecuteChanged after each update. CanExecuteFailedReasons first yields every reason
 * from EditAction, then appends one formatted message when the helper service reports the tracked
 * state as read-only.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using DevExpress.Xpf.Ribbon;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using PresentationResources = Calretec.ExpertEstimation.Client.Properties.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions.ScheduleItem
{
    [RibbonOwnerViewId("ED5F1483-16C2-4FE5-9AE3-5FAF62349E73")]
    [RibbonGroup(RibbonGroup.Schedule_Item_LockOperations, 0)]
    public class EditScheduleItemQuestionDefinesAction : EditAction,
        IHandle<ParentStateClientMessage<CostScheduleItemState>>,
        IHandle<ParentStateChangedClientMessage<CostScheduleItemState>>
    {
        /// <summary>
        /// Last parent schedule item state received. Until a state message arrives it holds the
        /// enum's default value, and that default is what the read-only check sees.
        /// </summary>
        private CostScheduleItemState _currentScheduleItemState;

        public EditScheduleItemQuestionDefinesAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider,
            IProductEditionProvider productEditionProvider,
            ICostEstimateClientHelperService costEstimateClientHelperService) : base(clientEventBroker,
            securityProvider,
            userSettingsProvider,
            productEditionProvider,
            costEstimateClientHelperService)
        {
        }

        public void Handle(ParentStateClientMessage<CostScheduleItemState> clientMessage)
        {
            _currentScheduleItemState = clientMessage.State;
            NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Both handlers overwrite the same field, so whichever message arrived last decides the
        /// state the check uses.
        /// </summary>
        public void Handle(ParentStateChangedClientMessage<CostScheduleItemState> clientMessage)
        {
            _currentScheduleItemState = clientMessage.NewState;
            NotifyCanExecuteChanged();
        }

        /// <summary>
        /// The getter is an iterator, so the state is read when the reasons are enumerated, not
        /// when the property is first accessed.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // The state check comes after the base reasons, so its message is always listed
                // last. FormatWith puts the state value into the schedule-item resource text.
                var isReadOnlyForState = CostEstimateClientHelperService.IsReadOnlyForState(_currentScheduleItemState);
                if (isReadOnlyForState)
                {
                    yield return
                        PresentationResources
                            .CantEditQuestionDefinesScheduleItemState.FormatWith(_currentScheduleItemState);
                }
            }
        }
    }
}
