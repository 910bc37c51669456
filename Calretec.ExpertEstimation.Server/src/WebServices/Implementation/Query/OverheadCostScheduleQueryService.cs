/*
 * Serves overhead cost schedule queries for the current project and for other projects: the
 * schedule, its results, its children, clipboard copies of chosen items and the item count. Two
 * domain services split the work. The query domain service provides schedule data, and the cost
 * schedule item clipboard domain service builds clipboard models. Methods for the current project
 * read ProjectId from the injected context, and those for an external project use the ProjectId in
 * the request. GetOverheadCostScheduleChildren passes both.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Clipboard;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class OverheadCostScheduleQueryService : IOverheadCostScheduleQueryService
    {
        private readonly IOverheadCostScheduleQueryDomainService _overheadCostScheduleQueryDomainService;
        private readonly ICostScheduleItemClipboardDomainService _costScheduleItemClipboardDomainService;
        private readonly ICurrentContext _currentContext;

        public OverheadCostScheduleQueryService(ICurrentContext currentContext, IOverheadCostScheduleQueryDomainService overheadCostScheduleQueryDomainService, ICostScheduleItemClipboardDomainService costScheduleItemClipboardDomainService)
        {
            _overheadCostScheduleQueryDomainService = overheadCostScheduleQueryDomainService;
            _costScheduleItemClipboardDomainService = costScheduleItemClipboardDomainService;
            _currentContext = currentContext;
        }

        public GetOverheadCostScheduleResponse GetOverheadCostSchedule(GetOverheadCostScheduleRequest request)
        {
            return new GetOverheadCostScheduleResponse
            {
                OverheadCostSchedule = _overheadCostScheduleQueryDomainService.GetOverheadCostSchedule(_currentContext.ProjectId)
            };
        }

        /// <summary>
        /// Uses request.ProjectId rather than the context, and asks the domain service for the
        /// data-relay form of the schedule.
        /// </summary>
        public GetOverheadCostScheduleFromExternalProjectResponse GetOverheadCostScheduleFromExternalProject(
            GetOverheadCostScheduleFromExternalProjectRequest request)
        {
            return new GetOverheadCostScheduleFromExternalProjectResponse
            {
                DataRelayOverheadCostSchedule =
                    _overheadCostScheduleQueryDomainService.GetDataRelayOverheadCostSchedule(request.ProjectId),
            };
        }

        /// <summary>
        /// Passes both the context's project id and the request's TargetProjectId, in that order.
        /// </summary>
        public GetOverheadCostScheduleChildrenResponse GetOverheadCostScheduleChildren(GetOverheadCostScheduleChildrenRequest request)
        {
            return new GetOverheadCostScheduleChildrenResponse
            {
                OverheadCostSchedule = _overheadCostScheduleQueryDomainService.GetOverheadCostScheduleChildren(_currentContext.ProjectId, request.TargetProjectId)
            };
        }

        /// <summary>
        /// Reads schedule results for the context project; the request is not consulted.
        /// </summary>
        public GetOverheadCostScheduleResultsResponse GetOverheadCostScheduleResults(GetOverheadCostScheduleResultsRequest request)
        {
            return new GetOverheadCostScheduleResultsResponse
            {
                OverheadCostScheduleResults =
                    _overheadCostScheduleQueryDomainService.GetOverheadCostScheduleResults(_currentContext.ProjectId)
            };
        }

        /// <summary>
        /// Converts the request's item ids to an array for the clipboard service. The
        /// external-project variant below makes the same call, with request.ProjectId in place of
        /// the context's project id.
        /// </summary>
        public GetOverheadCostScheduleItemsForClipboardResponse GetScheduleItemsForClipboard(GetOverheadCostScheduleItemsForClipboardRequest request)
        {
            return new GetOverheadCostScheduleItemsForClipboardResponse
            {
                OverheadCostScheduleClipboard =
                    _costScheduleItemClipboardDomainService.GetOverheadCostScheduleItems(_currentContext.ProjectId, request.CostScheduleItemIds.ToArray())
            };
        }
        
        public GetOverheadCostScheduleItemsForExternalProjectForClipboardResponse GetScheduleItemsForExternalProjectForClipboard(GetOverheadCostScheduleItemsForExternalProjectForClipboardRequest request)
        {
            return new GetOverheadCostScheduleItemsForExternalProjectForClipboardResponse
            {
                OverheadCostScheduleClipboard =
                    _costScheduleItemClipboardDomainService.GetOverheadCostScheduleItems(request.ProjectId, request.CostScheduleItemIds.ToArray())
            };
        }

        /// <summary>
        /// Fetches the schedule details for the request's project, not the context's, and returns
        /// only their ItemCount.
        /// </summary>
        public GetOverheadCostScheduleItemCountForProjectResponse GetScheduleItemCountForProject(GetOverheadCostScheduleItemCountForProjectRequest request)
        {
            return new GetOverheadCostScheduleItemCountForProjectResponse
            {
                OverheadCostItemCount =
                    _overheadCostScheduleQueryDomainService.GetScheduleDetails(request.ProjectId).ItemCount
            };
        }

    }
}
