/*
 * Keeps spread calculation results whose pre-margin-adjustment spread, summed over every resource
 * type, is strictly above the requested bound. If the request gives no bound, the query passes
 * through unfiltered.
 */
using System.Linq;
using DTO = Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PreMarginAdjustmentSpreadTotalMoreThan")]
    public class SpreadResultsPreMarginAdjustmentSpreadTotalMoreThanApiQueryFilter : ApiQueryFilter<DTO.SpreadAnalysis.SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<DTO.SpreadAnalysis.SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PreMarginAdjustmentSpreadTotalMoreThan.HasValue)
            {
                return toFilter;
            }

            // A null spread never matches. An empty spread sums to 0, so it passes only a negative
            // bound. Entries of 40 and 55 sum to 95, which passes a bound of 90 but not a bound of
            // 95.
            return toFilter.Where(p =>
                p.PreMarginAdjustmentSpread != null &&
                p.PreMarginAdjustmentSpread.Values.Sum() >
                requestModel.PreMarginAdjustmentSpreadTotalMoreThan.Value);
        }
    }
}
