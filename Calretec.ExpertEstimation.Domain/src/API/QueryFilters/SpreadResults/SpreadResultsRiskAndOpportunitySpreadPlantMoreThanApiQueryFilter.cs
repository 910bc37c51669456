/*
 * Restricts spread results to those whose Plant-resource risk and opportunity spread exceeds the
 * requested bound, returning the query untouched when the bound is null.
 */
using System.Linq;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField(nameof(SpreadResultsRequestModel.RiskAndOpportunitySpreadPlantMoreThan))]
    public class SpreadResultsRiskAndOpportunitySpreadPlantMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadPlantMoreThan.HasValue)
                return toFilter;

            // Bound 10 keeps 11 and drops 10; rows whose spread map is null or has no Plant key
            // fail before the indexer is reached.
            return toFilter
                .Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Plant) && p.RiskAndOpportunitySpread[ResourceType.Plant] > requestModel.RiskAndOpportunitySpreadPlantMoreThan.Value);
        }
    }
}
