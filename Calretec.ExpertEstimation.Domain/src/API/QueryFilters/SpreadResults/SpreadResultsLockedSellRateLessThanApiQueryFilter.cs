/*
 * Keeps spread result rows whose locked sell rate is strictly below the requested bound, skipping
 * the filter when no bound is given.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("LockedSellRateLessThan")]
    public class SpreadResultsLockedSellRateLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.LockedSellRateLessThan is null) return toFilter;

            // Rows without a locked rate drop out; for bound 10, rate 9.5 stays, while 10 and a
            // missing rate are excluded.
            return toFilter.Where(p => p.LockedSellRate.HasValue && p.LockedSellRate.Value < requestModel.LockedSellRateLessThan.Value);
        }
    }
}
