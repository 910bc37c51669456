/*
 * Keeps spread results whose risk-and-opportunity total over all resource types is strictly above
 * the requested bound. If the bound is unset, the query comes back unchanged.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("RiskAndOpportunitySpreadTotalMoreThan")]
    public class SpreadResultsRiskAndOpportunitySpreadTotalMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadTotalMoreThan.HasValue)
            {
                return toFilter;
            }

            // Entries of 6 and 2 sum to 8, which passes a bound of 7 but not a bound of 8. Null
            // maps are excluded before any sum is taken.
            return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.Values.Sum() > requestModel.RiskAndOpportunitySpreadTotalMoreThan.Value);
        }

    }
}
