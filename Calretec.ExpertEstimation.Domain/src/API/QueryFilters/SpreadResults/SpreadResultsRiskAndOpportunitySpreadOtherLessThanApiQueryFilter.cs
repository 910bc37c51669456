/*
 * Keeps only spread results whose Other-resource risk and opportunity spread is strictly below the
 * requested bound; without a bound the query passes through untouched.
 */
using System.Linq;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField(nameof(SpreadResultsRequestModel.RiskAndOpportunitySpreadOtherLessThan))]
    public class SpreadResultsRiskAndOpportunitySpreadOtherLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadOtherLessThan.HasValue)
                return toFilter;

            // Bound 5 keeps an Other entry of 4 and drops 5; rows lacking the spread map or an
            // Other key are excluded before indexing.
            return toFilter
                .Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Other) && p.RiskAndOpportunitySpread[ResourceType.Other] < requestModel.RiskAndOpportunitySpreadOtherLessThan.Value);
        }
    }
}
