/*
 * Loads the defines of one group resource's estimate by asking the server with the resource's
 * name. The defines are locked under the resource id, which the constructor passes to the base as
 * the lock record id. The resource model is looked up once in the constructor. When it is missing
 * the screen still opens, with a plain title, a null name sent to the server and no parent state.
 * The screen answers the broker's GroupResourceCostEstimateDetailsClientRequest with its resource
 * and lock record id, and reuses the schedule estimate screen's view.
 */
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
using Calretec.ExpertEstimation.Dtos.CostEstimates;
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
    public class GroupResourceEstimateQuestionDefinesViewModel : EstimateQuestionDefinesViewModelBase,
        IHandle<GroupResourceCostEstimateDetailsClientRequest>
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly ResourceModel _resource;

        public GroupResourceEstimateQuestionDefinesViewModel(Guid resourceId,
            IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICostEstimateQueryService costEstimateQueryService,
            IResourceProvider resourceProvider,
            QuestionDefineViewModel.Factory questionDefineFactory,
            IViewModelLockBehaviour viewModelLockBehaviour)
            : base(resourceId, clientEventBroker, securityProvider, questionDefineFactory, viewModelLockBehaviour)
        {
            _costEstimateQueryService = costEstimateQueryService;
            // TryGetResourceModel leaves _resource null when no model exists for the id; every
            // later use of _resource checks for that.
            resourceProvider.TryGetResourceModel(resourceId, out _resource);

            ResourceId = resourceId;
            // For a resource named "Crew A" the title is "Question Defines - Crew A".
            DisplayName = _resource == null ? "Question Defines" : $"Question Defines - {_resource.Name}";
        }

        /// <summary>
        /// ResourceId is fixed at construction, while LockRecordId starts equal to it but can
        /// change.
        /// </summary>
        public Guid ResourceId { get; }

        protected override void PublishParentState()
        {
            // Without a resource model no ParentStateClientMessage is sent, so the actions get no
            // owner state from this screen.
            if (_resource != null)
            {
                ClientEventBroker.PublishClientMessage(new ParentStateClientMessage<ResourceState>(LockScope, _resource.State));
            }
        }

        /// <summary>
        /// The server finds the group resource by its name.
        /// </summary>
        protected override QuestionDefineListDto GetQuestionDefines() =>
            _costEstimateQueryService.GetQuestionDefinesForGroupResource(new GetQuestionDefinesForGroupResourceRequest
            {
                GroupResourceName = _resource?.Name
            }).QuestionDefines;

        public void Handle(GroupResourceCostEstimateDetailsClientRequest message)
        {
            message.ResourceId = ResourceId;
            // Name and state stay null when the resource model was not found.
            message.ResourceName = _resource?.Name;
            message.ResourceState = _resource?.State;
            // LockRecordId starts as the resource id, but SetLockRecordId can replace it, so the
            // current value is sent.
            message.LockRecordId = LockRecordId;
            message.IsHandled = true;
        }
    }
}
