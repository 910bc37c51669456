/*
 * Serves subcontractor comparison reads for the current project by delegating to the subcontractor
 * comparison query domain service. The project id always comes from the current context. Depending
 * on the method, the request is ignored, reduced to one id, or passed through whole. The domain
 * result is either wrapped, trimmed to one member, or returned directly.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class SubcontractorComparisonQueryService : ISubcontractorComparisonQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ISubcontractorComparisonQueryDomainService _queryDomainService;

        public SubcontractorComparisonQueryService(ICurrentContext currentContext, ISubcontractorComparisonQueryDomainService queryDomainService)
        {
            _currentContext = currentContext;
            _queryDomainService = queryDomainService;
        }

        public GetSubcontractorComparisonsResponse GetSubcontractorComparisons(GetSubcontractorComparisonsRequest request)
        {
            // ToList turns the domain sequence into a list here, so the response holds
            // materialized items rather than a lazy query.
            return new GetSubcontractorComparisonsResponse()
            {
                SubcontractorComparisons = _queryDomainService.GetSubcontractorComparisons(_currentContext.ProjectId).ToList()
            };
        }

        public GetSubcontractorItemCostEstimateResponse GetSubcontractorItemCostEstimate(GetSubcontractorItemCostEstimateRequest request)
        {
            // The domain service already returns the web response type, so nothing is added or
            // changed on the way out.
            return _queryDomainService.GetSubcontractorItemCostEstimate(_currentContext.ProjectId, request);
        }

		public GetSubcontractorComparisonAnalysisResponse GetSubcontractorComparisonAnalysis(GetSubcontractorComparisonAnalysisRequest request)
		{
			// Only SubcontractorComparisonId is read from the request; the analysis comes back
			// wrapped unchanged.
			var analysis = _queryDomainService.GetSubcontractorComparisonAnalysis(_currentContext.ProjectId, request.SubcontractorComparisonId);
			return new GetSubcontractorComparisonAnalysisResponse()
			{
				Analysis = analysis
			};
		}

		public GetSubcontractorCostEstimateResponse GetSubcontractorCostEstimate(GetSubcontractorComparisonCostEstimateRequest request)
		{
			// Only CostEstimate is taken from the domain response; any other members it carries
			// are dropped.
			var costEstimateResponse = _queryDomainService.GetSubcontractorCostEstimate(_currentContext.ProjectId, request);
			return new GetSubcontractorCostEstimateResponse()
			{
				CostEstimate = costEstimateResponse.CostEstimate
			};
		}
	}
}
