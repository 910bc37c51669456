/*
 * Narrows a direct cost item query to items whose estimated total lies strictly below the
 * request's EstimatedTotalLessThan, and returns the query unchanged when no bound is given.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
    [ApiQueryFilterField("EstimatedTotalLessThan")]
    public class DirectCostItemCalculatedResultEstimatedTotalLessThanApiQueryFilter : ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
        {
            if (!requestModel.EstimatedTotalLessThan.HasValue)
            {
                return toFilter;
            }

            // Strict comparison: with a bound of 500, a total of 499 stays and a total of exactly
            // 500 is dropped.
            return toFilter.Where(p => p.EstimatedTotal < requestModel.EstimatedTotalLessThan);
        }
    }
}
