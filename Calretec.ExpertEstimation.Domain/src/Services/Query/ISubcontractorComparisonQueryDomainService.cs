/*
 * Declares subcontractor comparison queries: all comparisons for a project, comparison and item
 * cost estimates with their summaries, and an analysis of one comparison. Each estimate and
 * summary member takes the project id separately, next to an unwrapped request object.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public interface ISubcontractorComparisonQueryDomainService
	{
		SubcontractorComparisonDto[] GetSubcontractorComparisons(Guid projectId);

		/// <summary>
		/// Comparison-level estimate, paired with GetSubcontractorCostEstimateSummary. The
		/// item-level pair follows the same pattern.
		/// </summary>
		GetSubcontractorComparisonCostEstimateResponse
			GetSubcontractorCostEstimate(Guid projectId,
			                             GetSubcontractorComparisonCostEstimateRequest
				                             request);

		GetSubcontractorItemCostEstimateResponse
			GetSubcontractorItemCostEstimate(Guid projectId,
			                                 GetSubcontractorItemCostEstimateRequest
				                                 request);

		/// <summary>
		/// Takes the comparison's Guid directly rather than a request object and returns an
		/// analysis DTO.
		/// </summary>
		SubcontractorComparisonAnalysisDto GetSubcontractorComparisonAnalysis(Guid projectId,
		                                                                      Guid subcontractorComparisonId);

		GetSubcontractorCostEstimateSummaryResponse
			GetSubcontractorCostEstimateSummary(Guid projectId,
			                                    GetSubcontractorCostEstimateSummaryRequest
				                                    request);

		GetSubcontractorItemCostEstimateSummaryResponse
			GetSubcontractorItemCostEstimateSummary(Guid projectId,
			                                        GetSubcontractorItemCostEstimateSummaryRequest
				                                        request);
	}
}
