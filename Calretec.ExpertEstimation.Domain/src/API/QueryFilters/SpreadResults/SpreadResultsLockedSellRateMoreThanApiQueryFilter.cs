/*
 * Keeps spread result rows whose locked sell rate is strictly above the requested bound, or all
 * rows when no bound is given.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("LockedSellRateMoreThan")]
    public class SpreadResultsLockedSellRateMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.LockedSellRateMoreThan is null) return toFilter;

            // The HasValue check drops unlocked rows; for bound 10, a rate of 10.5 stays while
            // exactly 10 is excluded.
            return toFilter.Where(p => p.LockedSellRate.HasValue && p.LockedSellRate.Value > requestModel.LockedSellRateMoreThan.Value);
        }
    }
}
