/*
 * Declares quotation comparison queries: all comparisons, one by id, a cost estimate and a cost
 * estimate summary.
 */
using System;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Quotations;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public interface IQuotationComparisonQueryDomainService
	{
		QuotationComparisonDto[] GetAllQuotationComparisons(Guid projectId);
		QuotationComparisonDto GetQuotationComparison(Guid projectId, Guid quotationComparisonId);

		/// <summary>
		/// Takes the project id separately with an unwrapped request. GetCostEstimateSummary below
		/// uses RequestBase instead.
		/// </summary>
		GetQuotationCostEstimateResponse
			GetCostEstimate(Guid projectId, GetQuotationCostEstimateRequest request);

		GetQuotationCostEstimateSummaryResponse GetCostEstimateSummary(RequestBase<GetQuotationCostEstimateSummaryRequest> request);
	}
}
