/*
 * Serves views of a project's direct cost schedule. These are the whole aggregate, a DataRelay
 * variant, the children under one item, calculation results, a spread-group view and schedule
 * details. Request-wrapped methods cover an item's cost estimate, question defines, estimate-line
 * totals and item cost estimates.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IDirectCostScheduleQueryDomainService
    {
        DirectCostScheduleAggregateDto GetDirectCostSchedule(Guid projectId);
        DataRelayDirectCostScheduleAggregateDto GetDataRelayDirectCostSchedule(Guid projectId);
        /// <summary>
        /// targetItemId picks the item whose children are returned, within the given project.
        /// </summary>
        DirectCostScheduleAggregateDto GetDirectCostScheduleChildren(Guid projectId, Guid targetItemId);
        DirectCostScheduleResultsAggregateDto GetDirectCostScheduleResults(Guid projectId);
        GetDirectCostScheduleItemCostEstimateResponse GetCostEstimate(RequestBase<GetDirectCostScheduleItemCostEstimateRequest> request);
        DirectCostScheduleWithSpreadGroupDto GetDirectCostScheduleWithSpreadGroups(Guid projectId);
        GetQuestionDefinesForScheduleEstimateResponse GetQuestionDefines(RequestBase<GetQuestionDefinesForScheduleEstimateRequest> request);
        /// <summary>
        /// Managed defines are looked up for one schedule item, so both the project id and the item
        /// id are needed.
        /// </summary>
        ManagedDefineListDto GetManagedDefines(Guid projectId, Guid scheduleItemId);
        Guid GetSpreadNominationLockRecordId(Guid projectId);
        GetDirectCostScheduleItemEstimateLineResultsResponse GetDirectCostScheduleItemEstimateLineTotals(RequestBase<GetDirectCostScheduleItemEstimateLineResultsRequest> request);
        GetDirectCostScheduleCostEstimatesResponse GetItemCostEstimates(RequestBase<GetDirectCostScheduleCostEstimatesRequest> request);
        CostScheduleDetailsDto GetScheduleDetails(Guid projectId);
    }
}
