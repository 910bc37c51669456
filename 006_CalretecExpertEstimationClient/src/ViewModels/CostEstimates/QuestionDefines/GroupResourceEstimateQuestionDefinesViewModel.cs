using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuestionDefines;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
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
    /// The question defines of a group resource's estimate. They are edited under the resource's
    /// lock and saved by the screen's save action (which asks this screen for the resource);
    /// cancelling reloads them from the server.
    /// </summary>
    [ViewId(ViewIdReference.GroupResourceEstimateQuestionDefinesViewModelViewId)]
    [UseView(typeof(ScheduleEstimateQuestionDefinesViewModel))]
    public class GroupResourceEstimateQuestionDefinesViewModel : ViewModel,
        IHaveALockRecordId,
        ICanBeLocked,
        IHandle<QuestionDefinesClientRequest>,
        IHandle<GroupResourceCostEstimateDetailsClientRequest>,
        IHandle<ChangeIsEditingClientRequest>
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly QuestionDefineViewModel.Factory _questionDefineFactory;
        private readonly IViewModelLockBehaviour _viewModelLockBehaviour;
        private readonly ResourceModel _resource;
        private bool _isEditing;

        public GroupResourceEstimateQuestionDefinesViewModel(Guid resourceId,
            IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICostEstimateQueryService costEstimateQueryService,
            IResourceProvider resourceProvider,
            QuestionDefineViewModel.Factory questionDefineFactory,
            IViewModelLockBehaviour viewModelLockBehaviour)
            : base(clientEventBroker, securityProvider)
        {
            _costEstimateQueryService = costEstimateQueryService;
            _questionDefineFactory = questionDefineFactory;
            _viewModelLockBehaviour = viewModelLockBehaviour;
            resourceProvider.TryGetResourceModel(resourceId, out _resource);

            ResourceId = resourceId;
            LockRecordId = resourceId;
            DisplayName = _resource == null ? "Question Defines" : $"Question Defines - {_resource.Name}";
        }

        public Guid ResourceId { get; }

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
                if (_resource != null)
                {
                    ClientEventBroker.PublishClientMessage(new ParentStateClientMessage<ResourceState>(LockScope, _resource.State));
                }

                IsReady = true;
                ClientEventBroker.PublishClientMessage(new IsReadyChangedClientMessage(LockScope, true));
            }).WithBusyMessage("Loading Question Defines");
        }

        /// <summary>
        /// The server finds the group resource by its name.
        /// </summary>
        private void LoadQuestionDefines()
        {
            var questionDefines = _costEstimateQueryService.GetQuestionDefinesForGroupResource(new GetQuestionDefinesForGroupResourceRequest
            {
                GroupResourceName = _resource?.Name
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

        public void Handle(GroupResourceCostEstimateDetailsClientRequest message)
        {
            message.ResourceId = ResourceId;
            message.ResourceName = _resource?.Name;
            message.ResourceState = _resource?.State;
            message.LockRecordId = LockRecordId;
            message.IsHandled = true;
        }

        /// <summary>
        /// Editing takes the resource's lock; cancel and save give it back and show the defines as
        /// the server holds them.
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
    }
}
