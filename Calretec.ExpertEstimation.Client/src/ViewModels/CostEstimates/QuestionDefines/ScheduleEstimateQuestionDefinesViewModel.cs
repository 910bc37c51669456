/*
 * Loads and edits the defines of one cost schedule item's estimate. It looks for the item in the
 * direct schedule first, falls back to the overhead schedule, and asks the server by item id and
 * schedule type. The item id is the base's lock record id. ParentLockScope links the screen to the
 * estimate it was opened from, so that estimate can ask through AnySharedSubItemClientRequest
 * whether this screen still needs the item locked. Closing while editing prompts to save, runs the
 * screen's save action on Yes, and only then releases the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuestionDefines;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines
{
    /// <summary>
    /// The question defines of a cost schedule item's estimate (opened from the estimate's ribbon
    /// with the project and the item). They are edited under the item's lock, shared with the
    /// estimate they were opened from (its scope) and held while they are edited, and saved by the
    /// screen's save action; cancelling reloads them from the server.
    /// </summary>
    [ViewId("ED5F1483-16C2-4FE5-9AE3-5FAF62349E73")]
    public class ScheduleEstimateQuestionDefinesViewModel : EstimateQuestionDefinesViewModelBase, IHaveAParentLockScope,
        IHandle<ScheduleCostEstimateDetailsClientRequest>,
        IHandle<AnySharedSubItemClientRequest>
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly ICostScheduleItemDataModel _costScheduleItem;

        public ScheduleEstimateQuestionDefinesViewModel(Guid projectId, Guid costScheduleItemId,
            IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICostEstimateQueryService costEstimateQueryService,
            IDirectCostScheduleProvider directCostScheduleProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider,
            QuestionDefineViewModel.Factory questionDefineFactory,
            IViewModelLockBehaviour viewModelLockBehaviour, Guid parentLockScope = default)
            : base(costScheduleItemId, clientEventBroker, securityProvider, questionDefineFactory, viewModelLockBehaviour)
        {
            // Without a parent scope it stays Guid.Empty; SetParentLockScope can set it later.
            ParentLockScope = parentLockScope;
            ProjectId = projectId;
            _costEstimateQueryService = costEstimateQueryService;

            // The item is a direct one when the direct schedule holds it, else an overhead one.
            if (directCostScheduleProvider.ItemsById.TryGetValue(costScheduleItemId, out var directItem))
            {
                _costScheduleItem = directItem;
                ScheduleType = CostScheduleType.DirectCostSchedule;
            }
            else
            {
                // An id missing from the direct schedule is treated as overhead. If the overhead
                // provider gives no model the item stays null, which the title and the state code
                // allow for.
                _costScheduleItem = overheadCostScheduleProvider.GetModelForId(costScheduleItemId);
                ScheduleType = CostScheduleType.OverheadCostSchedule;
            }

            ScheduleItemId = costScheduleItemId;
            // Interpolating a null or empty description leaves a trailing space that TrimEnd
            // removes: item 1.2 with no description gives "Question Defines - 1.2".
            DisplayName = _costScheduleItem == null
                ? "Question Defines"
                : $"Question Defines - {_costScheduleItem.ItemNumber} {_costScheduleItem.Description}".TrimEnd();
        }

        public Guid ProjectId { get; }

        public Guid ScheduleItemId { get; }

        public CostScheduleType ScheduleType { get; }

        public Guid ParentLockScope { get; private set; }

        public void SetParentLockScope(Guid parentLockScope) => ParentLockScope = parentLockScope;

        protected override void PublishParentState()
        {
            if (_costScheduleItem != null)
            {
                // No ParentStateClientMessage is sent when the item was not found.
                ClientEventBroker.PublishClientMessage(new ParentStateClientMessage<CostScheduleItemState>(LockScope, _costScheduleItem.ItemState));
            }
        }

        /// <summary>
        /// The server reads the defines by item id and the schedule type chosen in the constructor.
        /// </summary>
        protected override QuestionDefineListDto GetQuestionDefines() =>
            _costEstimateQueryService.GetQuestionDefinesForScheduleEstimate(new GetQuestionDefinesForScheduleEstimateRequest
            {
                ScheduleItemId = ScheduleItemId,
                CostScheduleType = ScheduleType
            }).QuestionDefines;

        public void Handle(ScheduleCostEstimateDetailsClientRequest message)
        {
            message.ScheduleItemId = ScheduleItemId;
            message.ScheduleType = ScheduleType;
            // ItemState is null when the item was not found; the lock record id is read now
            // because SetLockRecordId can change it.
            message.ItemState = _costScheduleItem?.ItemState;
            message.LockRecordId = LockRecordId;
            message.IsHandled = true;
        }

        /// <summary>
        /// Edited under the estimate's lock, the defines keep the item locked when the estimate
        /// closes or moves to another item.
        /// </summary>
        public void Handle(AnySharedSubItemClientRequest message)
        {
            // All four conditions must hold: this screen is editing, it did not send the request,
            // and both the parent scope and the lock record match the asker's. This handler only
            // ever sets the flag to true, so it never clears a yes given by another screen.
            if (IsEditing && !ReferenceEquals(message.Sender, this) && message.ParentLockScope == ParentLockScope && message.LockRecordId == LockRecordId)
            {
                message.HasThisLockRecordId = true;
            }
        }

        /// <summary>
        /// Asks to save the changes before closing; Cancel keeps the screen open.
        /// </summary>
        public override IEnumerable<IResult> GetCloseRoutine()
        {
            // A screen that is not editing closes at once, with no prompt and no unlock here.
            if (!IsEditing)
            {
                yield break;
            }

            // Yes is the default button.
            var messageBox = new ShowMessageBox("Do you want to save the changes made to the question defines?", DisplayName,
                MessageBoxButton.YesNoCancel, MessageBoxImage.None, MessageBoxResult.Yes);
            yield return messageBox;

            if (messageBox.Result == MessageBoxResult.Cancel)
            {
                // Stop.Now ends the routine, so the screen stays open and still locked.
                yield return Stop.Now();
            }

            // Yes runs the screen's save action; a failed save, or no save action found, keeps the
            // screen open with editing still on. No skips this step and falls through, dropping
            // the unsaved changes.
            if (messageBox.Result == MessageBoxResult.Yes && !(GetAction<SaveQuestionDefinesActionBase>()?.DoSave() ?? false))
            {
                yield return Stop.Now();
            }

            // The lock is released through UnlockFromClose, and setting IsEditing to false still
            // publishes IsEditingChangedClientMessage.
            ViewModelLockBehaviour.UnlockFromClose();
            IsEditing = false;
        }
    }
}
