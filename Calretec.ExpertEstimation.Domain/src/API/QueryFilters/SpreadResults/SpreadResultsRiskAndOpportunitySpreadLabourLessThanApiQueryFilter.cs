/*
 * Keeps spread calculation item results whose risk and opportunity spread for the Labour resource
 * is strictly below the request's threshold; with no threshold given, the query is returned as is.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("RiskAndOpportunitySpreadLabourLessThan")]
    public class SpreadResultsRiskAndOpportunitySpreadLabourLessThanApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadLabourLessThan.HasValue) return toFilter;

            // Items with no spread dictionary or no Labour entry are dropped, because the null and
            // ContainsKey checks stop before the indexer. Example: a threshold of 10 keeps an item
            // whose Labour value is 9 and drops one whose value is 10.
            var filteredResults =
                toFilter.Where(p => p.RiskAndOpportunitySpread != null
                                    && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Labour)
                                    && p.RiskAndOpportunitySpread[ResourceType.Labour]
                                    < requestModel.RiskAndOpportunitySpreadLabourLessThan.Value);

            return filteredResults;
        }
    }
}
