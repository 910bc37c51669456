/*
 * Exposes direct cost schedule queries as a thin adapter over two domain services. Each method
 * forwards to IDirectCostScheduleQueryDomainService or ICostScheduleItemClipboardDomainService and
 * wraps the result in its matching response. Most methods act on the caller's current project,
 * taken from ICurrentContext.ProjectId. The external-project variants and the item count use
 * request.ProjectId instead, so they can read any project the caller names.
 */
using Calretec.ExpertEstimation.Domain.Services.Clipboard;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class DirectCostScheduleQueryService : IDirectCostScheduleQueryService
    {
        private readonly IDirectCostScheduleQueryDomainService _directCostScheduleQueryDomainService;
        private readonly ICostScheduleItemClipboardDomainService _costScheduleItemClipboardDomainService;
        /// <summary>
        /// Source of the current project id for every method that does not take a project id from
        /// its request.
        /// </summary>
        private readonly ICurrentContext _currentContext;

        public DirectCostScheduleQueryService(ICurrentContext currentContext,
            IDirectCostScheduleQueryDomainService directCostScheduleQueryDomainService,
            ICostScheduleItemClipboardDomainService costScheduleItemClipboardDomainService)
        {
            _directCostScheduleQueryDomainService = directCostScheduleQueryDomainService;
            _costScheduleItemClipboardDomainService = costScheduleItemClipboardDomainService;
            _currentContext = currentContext;
        }

        /// <summary>
        /// Returns the whole direct cost schedule aggregate of the current project; the request
        /// carries no data that is used.
        /// </summary>
        public GetDirectCostScheduleResponse GetDirectCostSchedule(GetDirectCostScheduleRequest request)
        {
            return new GetDirectCostScheduleResponse
            {
                DirectCostScheduleAggregate =
                   _directCostScheduleQueryDomainService.GetDirectCostSchedule(_currentContext.ProjectId)
            };
        }

        /// <summary>
        /// Reads from the project named in the request, not the current one, and returns the data
        /// relay form of the schedule rather than the standard aggregate.
        /// </summary>
        public GetDirectCostScheduleFromExternalProjectResponse GetDirectCostScheduleFromExternalProject(
            GetDirectCostScheduleFromExternalProjectRequest request)
        {
            return new GetDirectCostScheduleFromExternalProjectResponse
            {
                DataRelayDirectCostScheduleAggregate =
                    _directCostScheduleQueryDomainService.GetDataRelayDirectCostSchedule(request.ProjectId)
            };
        }

        /// <summary>
        /// Limits the result to the children of request.TargetItemId within the current project.
        /// </summary>
        public GetDirectCostScheduleChildrenResponse GetDirectCostScheduleChildren(GetDirectCostScheduleChildrenRequest request)
        {
            return new GetDirectCostScheduleChildrenResponse
            {
                DirectCostScheduleAggregate =
                    _directCostScheduleQueryDomainService.GetDirectCostScheduleChildren(_currentContext.ProjectId,
                        request.TargetItemId)
            };
        }

        /// <summary>
        /// Returns the computed results aggregate of the current project, separate from the
        /// schedule structure.
        /// </summary>
        public GetDirectCostScheduleResultsResponse GetDirectCostScheduleResults(GetDirectCostScheduleResultsRequest request)
        {
            return new GetDirectCostScheduleResultsResponse
            {
                DirectCostScheduleResultsAggregate =
                    _directCostScheduleQueryDomainService.GetDirectCostScheduleResults(_currentContext.ProjectId)
            };
        }

        public GetScheduleItemsForClipboardResponse GetScheduleItemsForClipboard(
            GetScheduleItemsForClipboardRequest request)
        {
            // ToArray turns the requested id sequence into the array the clipboard domain service
            // takes; the same call serves the external variant below with a different project id.
            var clipboardModel = _costScheduleItemClipboardDomainService.GetDirectCostScheduleItems(_currentContext.ProjectId, request.CostScheduleItemIds.ToArray());

            return new GetScheduleItemsForClipboardResponse()
            {
                ClipboardModel = clipboardModel
            };
        }

        public GetScheduleItemsFromExternalProjectForClipboardResponse GetScheduleItemsFromExternalProjectForClipboard(
            GetScheduleItemsFromExternalProjectForClipboardRequest request)
        {
            // Same clipboard call as for the current project, except that the project comes from
            // request.ProjectId.
            var clipboardModel = _costScheduleItemClipboardDomainService.GetDirectCostScheduleItems(request.ProjectId, request.CostScheduleItemIds.ToArray());

            return new GetScheduleItemsFromExternalProjectForClipboardResponse()
            {
                ClipboardModel = clipboardModel
            };
        }

        public GetDirectCostScheduleWithSpreadGroupsResponse GetDirectCostScheduleWithSpreadGroups(
            GetDirectCostScheduleWithSpreadGroupsRequest request)
        {
            // Returns the current project's schedule together with its spread groups.
            return new GetDirectCostScheduleWithSpreadGroupsResponse()
            {
                DirectCostScheduleWithSpreadGroup = _directCostScheduleQueryDomainService.GetDirectCostScheduleWithSpreadGroups(_currentContext.ProjectId)
            };
        }

        public GetScheduleItemCountForProjectResponse GetScheduleItemCountForProject(GetScheduleItemCountForProjectRequest request)
        {
            // Uses request.ProjectId rather than the current context, and keeps only the ItemCount
            // from the schedule details the domain service returns.
            return new GetScheduleItemCountForProjectResponse()
            {
                ScheduleItemCount = _directCostScheduleQueryDomainService.GetScheduleDetails(request.ProjectId).ItemCount
            };
        }

        public GetSpreadNominationLockRecordResponse GetSpreadNominationLockRecord(
            GetSpreadNominationLockRecordRequest request)
        {
            // Returns only the id of the current project's spread nomination lock record, not the
            // record itself.
            return new GetSpreadNominationLockRecordResponse()
            {
                SpeadNominationLockId = _directCostScheduleQueryDomainService.GetSpreadNominationLockRecordId(_currentContext.ProjectId)
            };
        }
    }
}
