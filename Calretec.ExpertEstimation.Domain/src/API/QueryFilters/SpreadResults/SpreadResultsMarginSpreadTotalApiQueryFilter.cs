/*
 * Keeps spread calculation results whose margin spreads, summed over every entry in the
 * MarginSpread map, equal MarginSpreadTotal. A null request value skips filtering.
 */
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("MarginSpreadTotal")]
    public class SpreadResultsMarginSpreadTotalApiQueryFilter
        : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.MarginSpreadTotal == null)
                return toFilter;

            // No particular key is required here. A map holding Subcontract 5 and one other entry
            // of 3 sums to 8, so it matches a request of 8. Items with a null map are dropped.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.Values.Sum() == requestModel.MarginSpreadTotal.Value);
        }
    }
}
