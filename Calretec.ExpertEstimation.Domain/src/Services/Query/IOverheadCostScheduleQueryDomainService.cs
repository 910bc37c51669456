/*
 * Declares overhead cost schedule queries: the whole schedule, a data-relay variant, children of
 * one item, results, details, and per-item estimates and defines.
 */
using System;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public interface IOverheadCostScheduleQueryDomainService
	{
		OverheadCostScheduleAggregateDto GetOverheadCostSchedule(Guid projectId);
		DataRelayOverheadCostScheduleAggregateDto GetDataRelayOverheadCostSchedule(Guid projectId);
		/// <summary>
		/// Returns the same aggregate DTO type as GetOverheadCostSchedule, but scoped to the
		/// children of targetItemId.
		/// </summary>
		OverheadCostScheduleAggregateDto GetOverheadCostScheduleChildren(Guid projectId, Guid targetItemId);
		OverheadCostScheduleResultsAggregateDto GetOverheadCostScheduleResults(Guid projectId);
		/// <summary>
		/// From here on, the request-based members take a RequestBase wrapper instead of a bare
		/// project id. GetManagedDefines is the exception and takes the project and schedule item
		/// Guids directly.
		/// </summary>
		GetOverheadCostScheduleItemCostEstimateResponse GetCostEstimate(RequestBase<GetOverheadCostScheduleItemCostEstimateRequest> request);
		GetQuestionDefinesForScheduleEstimateResponse GetQuestionDefines(RequestBase<GetQuestionDefinesForScheduleEstimateRequest> request);
		ManagedDefineListDto GetManagedDefines(Guid projectId, Guid scheduleItemId);
		GetOverheadCostScheduleItemEstimateLineResultsResponse GetOverheadCostScheduleItemEstimateLineTotals(RequestBase<GetOverheadCostScheduleItemEstimateLineResultsRequest> request);
		GetOverheadCostScheduleCostEstimatesResponse GetItemCostEstimates(RequestBase<GetOverheadCostScheduleCostEstimatesRequest> request);
		CostScheduleDetailsDto GetScheduleDetails(Guid projectId);
	}
}
