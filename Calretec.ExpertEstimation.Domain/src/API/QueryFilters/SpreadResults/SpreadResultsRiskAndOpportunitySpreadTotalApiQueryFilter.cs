/*
 * Matches spread results whose risk-and-opportunity values, summed over every resource type in the
 * map, equal the requested total. If no total is requested, the query comes back unchanged.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("RiskAndOpportunitySpreadTotal")]
    public class SpreadResultsRiskAndOpportunitySpreadTotalApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadTotal.HasValue)
            {
                return toFilter;
            }

            // A map that is not null but empty sums to 0, so a requested total of 0 matches it. A
            // null map never matches.
            return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.Values.Sum() == requestModel.RiskAndOpportunitySpreadTotal.Value);
        }

    }
}
