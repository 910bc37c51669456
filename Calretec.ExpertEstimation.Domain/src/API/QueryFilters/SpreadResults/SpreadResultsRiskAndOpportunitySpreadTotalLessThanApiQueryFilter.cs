/*
 * Keeps spread results whose risk-and-opportunity total over all resource types is strictly below
 * the requested limit. If no limit is set, the query passes through.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("RiskAndOpportunitySpreadTotalLessThan")]
    public class SpreadResultsRiskAndOpportunitySpreadTotalLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadTotalLessThan.HasValue)
            {
                return toFilter;
            }

            // Entries of 3 and 4 sum to 7, which passes a limit of 8 but not a limit of 7. An
            // empty map sums to 0 and passes any positive limit.
            return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.Values.Sum() < requestModel.RiskAndOpportunitySpreadTotalLessThan.Value);
        }

    }
}
