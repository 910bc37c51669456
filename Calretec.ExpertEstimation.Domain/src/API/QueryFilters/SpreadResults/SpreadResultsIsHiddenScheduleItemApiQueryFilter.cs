/*
 * Narrows spread result rows to those whose hidden-schedule-item flag equals the requested value,
 * or passes them through when no value was requested.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("IsHiddenScheduleItem")]
    public class SpreadResultsIsHiddenScheduleItemApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // A null request value means the client set no condition, so the query is returned
            // untouched.
            if (requestModel.IsHiddenScheduleItem is null) return toFilter;

            return toFilter.Where(p => p.IsHiddenScheduleItem == requestModel.IsHiddenScheduleItem);
        }
    }
}
