/*
 * Keeps only spread results whose Subcontract risk-and-opportunity spread is strictly above the
 * requested bound. If the bound is unset, the query comes back as it was.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("RiskAndOpportunitySpreadSubcontractMoreThan")]
    public class SpreadResultsRiskAndOpportunitySpreadSubcontractMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadSubcontractMoreThan.HasValue)
            {
                return toFilter;
            }

            // With a bound of 10, an entry of 11 passes and an entry of 10 does not. A missing map
            // or key fails the guards first, so the indexer is reached only for entries that
            // exist.
            return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Subcontract) && p.RiskAndOpportunitySpread[ResourceType.Subcontract] > requestModel.RiskAndOpportunitySpreadSubcontractMoreThan.Value);
        }

    }
}
