/*
 * Keeps only spread results whose Other-resource risk and opportunity spread is strictly above the
 * requested bound, leaving the query unchanged when no bound is set.
 */
using System.Linq;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField(nameof(SpreadResultsRequestModel.RiskAndOpportunitySpreadOtherMoreThan))]
    public class SpreadResultsRiskAndOpportunitySpreadOtherMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadOtherMoreThan.HasValue)
                return toFilter;

            // Bound 5 keeps 6 and drops 5; the null and ContainsKey checks run first, so rows
            // without an Other entry never match.
            return toFilter
                .Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Other) && p.RiskAndOpportunitySpread[ResourceType.Other] > requestModel.RiskAndOpportunitySpreadOtherMoreThan.Value);
        }
    }
}
