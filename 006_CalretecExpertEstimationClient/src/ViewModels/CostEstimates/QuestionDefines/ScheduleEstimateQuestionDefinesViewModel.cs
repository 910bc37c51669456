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
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines
{
    /// <summary>
    /// The question defines of a cost schedule item's estimate (opened from the estimate's ribbon
    /// with the project and the item). They are edited under the item's lock and saved by the
    /// screen's save action; cancelling reloads them from the server.
    /// </summary>
    [ViewId("ED5F1483-16C2-4FE5-9AE3-5FAF62349E73")]
    public class ScheduleEstimateQuestionDefinesViewModel : ViewModel,
        IHaveALockRecordId,
        ICanBeLocked,
        IHandle<QuestionDefinesClientRequest>,
        IHandle<ScheduleCostEstimateDetailsClientRequest>,
        IHandle<ChangeIsEditingClientRequest>
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly QuestionDefineViewModel.Factory _questionDefineFactory;
        private readonly IViewModelLockBehaviour _viewModelLockBehaviour;
        private readonly ICostScheduleItemDataModel _costScheduleItem;
        private bool _isEditing;

        public ScheduleEstimateQuestionDefinesViewModel(Guid projectId, Guid costScheduleItemId,
            IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICostEstimateQueryService costEstimateQueryService,
            IDirectCostScheduleProvider directCostScheduleProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider,
            QuestionDefineViewModel.Factory questionDefineFactory,
            IViewModelLockBehaviour viewModelLockBehaviour)
            : base(clientEventBroker, securityProvider)
        {
            ProjectId = projectId;
            _costEstimateQueryService = costEstimateQueryService;
            _questionDefineFactory = questionDefineFactory;
            _viewModelLockBehaviour = viewModelLockBehaviour;

            // The item is a direct one when the direct schedule holds it, else an overhead one.
            if (directCostScheduleProvider.ItemsById.TryGetValue(costScheduleItemId, out var directItem))
            {
                _costScheduleItem = directItem;
                ScheduleType = CostScheduleType.DirectCostSchedule;
            }
            else
            {
                _costScheduleItem = overheadCostScheduleProvider.GetModelForId(costScheduleItemId);
                ScheduleType = CostScheduleType.OverheadCostSchedule;
            }

            ScheduleItemId = costScheduleItemId;
            LockRecordId = costScheduleItemId;
            DisplayName = _costScheduleItem == null
                ? "Question Defines"
                : $"Question Defines - {_costScheduleItem.ItemNumber} {_costScheduleItem.Description}".TrimEnd();
        }

        public Guid ProjectId { get; }

        public Guid ScheduleItemId { get; }

        public CostScheduleType ScheduleType { get; }

        public BindableCollectionEx<QuestionDefineViewModel> Items { get; } = new BindableCollectionEx<QuestionDefineViewModel>(true);

        public int VersionHash { get; private set; }

        public Guid LockRecordId { get; private set; }

        public void SetLockRecordId(Guid lockRecordId)
        {
            LockRecordId = lockRecordId;
        }

        public bool IsLocked { get; private set; }

        public void SetIsLocked(bool isLocked)
        {
            IsLocked = isLocked;
            NotifyOfPropertyChange(nameof(IsLocked));
        }

        public string LockedBy { get; private set; }

        public void SetLockedBy(string lockedBy)
        {
            LockedBy = lockedBy;
            NotifyOfPropertyChange(nameof(LockedBy));
        }

        public bool IsEditing
        {
            get => _isEditing;
            private set
            {
                if (_isEditing == value) return;
                _isEditing = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new IsEditingChangedClientMessage(LockScope, _isEditing));
            }
        }

        public override IEnumerable<IResult> Initialize()
        {
            yield return AsyncTask.For(LoadQuestionDefines, true).OnSuccess(() =>
            {
                _viewModelLockBehaviour.Attach(this);
                if (_costScheduleItem != null)
                {
                    ClientEventBroker.PublishClientMessage(new ParentStateClientMessage<CostScheduleItemState>(LockScope, _costScheduleItem.ItemState));
                }

                IsReady = true;
                ClientEventBroker.PublishClientMessage(new IsReadyChangedClientMessage(LockScope, true));
            }).WithBusyMessage("Loading Question Defines");
        }

        private void LoadQuestionDefines()
        {
            var questionDefines = _costEstimateQueryService.GetQuestionDefinesForScheduleEstimate(new GetQuestionDefinesForScheduleEstimateRequest
            {
                ScheduleItemId = ScheduleItemId,
                CostScheduleType = ScheduleType
            }).QuestionDefines;

            var items = (questionDefines?.QuestionDefines ?? new List<Dtos.CostEstimates.QuestionDefineDto>())
                .OrderBy(d => d.OrderNumber)
                .Select(d => _questionDefineFactory(LockScope, d))
                .ToArray();

            Execute.OnUIThread(() =>
            {
                VersionHash = questionDefines?.VersionHash ?? 0;
                Items.ReplaceWith(items);
            });
        }

        public void Handle(QuestionDefinesClientRequest message)
        {
            message.Items = Items;
            message.VersionHash = VersionHash;
            message.IsHandled = true;
        }

        public void Handle(ScheduleCostEstimateDetailsClientRequest message)
        {
            message.ScheduleItemId = ScheduleItemId;
            message.ScheduleType = ScheduleType;
            message.ItemState = _costScheduleItem?.ItemState;
            message.LockRecordId = LockRecordId;
            message.IsHandled = true;
        }

        /// <summary>
        /// Editing takes the item's lock; cancel and save give it back and show the defines as the
        /// server holds them.
        /// </summary>
        public void Handle(ChangeIsEditingClientRequest message)
        {
            message.IsHandled = true;
            if (message.Reason == ChangeIsEditingReason.StartEdit)
            {
                if (!_viewModelLockBehaviour.Lock())
                {
                    Alert.OfError(DisplayName, "The question defines could not be locked for editing: they are being edited by another user.");
                    return;
                }

                IsEditing = true;
                return;
            }

            _viewModelLockBehaviour.Unlock();
            IsEditing = false;
            LoadQuestionDefines();
        }

        /// <summary>
        /// Asks to save the changes before closing; Cancel keeps the screen open.
        /// </summary>
        public override IEnumerable<IResult> GetCloseRoutine()
        {
            if (!IsEditing)
            {
                yield break;
            }

            var messageBox = new ShowMessageBox("Do you want to save the changes made to the question defines?", DisplayName,
                MessageBoxButton.YesNoCancel, MessageBoxImage.None, MessageBoxResult.Yes);
            yield return messageBox;

            if (messageBox.Result == MessageBoxResult.Cancel)
            {
                yield return Stop.Now();
            }

            if (messageBox.Result == MessageBoxResult.Yes && !(GetAction<SaveQuestionDefinesActionBase>()?.DoSave() ?? false))
            {
                yield return Stop.Now();
            }

            _viewModelLockBehaviour.UnlockFromClose();
            IsEditing = false;
        }
    }
}
