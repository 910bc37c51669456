/*
 * Narrows a query of spread calculation results to items whose post-margin-adjustment spread
 * values add up to less than the requested bound, and returns the query unchanged when no bound is
 * given.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Domain.API.QueryFilters;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PostMarginAdjustmentSpreadTotalLessThan")]
    public class SpreadResultsPostMarginAdjustmentSpreadTotalLessThanApiQueryFilter
        : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadTotalLessThan.HasValue)
            {
                // With no bound set, every item is kept, including those with no spread at all.
                return toFilter;
            }

            // The null check runs before Sum, so an item without a spread is dropped rather than
            // summed. The test is strict: values 2 and 3 total 5, which passes a bound of 6 but
            // not a bound of 5.
            return toFilter
                .Where(p =>
                    p.PostMarginAdjustmentSpread != null
                    && p.PostMarginAdjustmentSpread.Values.Sum() < requestModel.PostMarginAdjustmentSpreadTotalLessThan.Value
                );
        }
    }
}
