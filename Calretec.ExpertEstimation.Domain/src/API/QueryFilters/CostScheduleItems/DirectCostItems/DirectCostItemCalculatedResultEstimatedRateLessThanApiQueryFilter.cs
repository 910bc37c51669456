/*
 * Narrows a direct cost item query to items whose estimated rate lies strictly below the request's
 * EstimatedRateLessThan, and returns the query unchanged when no bound is given.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
    [ApiQueryFilterField("EstimatedRateLessThan")]
    public class DirectCostItemCalculatedResultEstimatedRateLessThanApiQueryFilter : ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
        {
            if (!requestModel.EstimatedRateLessThan.HasValue)
            {
                return toFilter;
            }

            // Strict comparison: with a bound of 10, a rate of 9.99 stays and a rate of exactly 10
            // is dropped.
            return toFilter.Where(p => p.EstimatedRate < requestModel.EstimatedRateLessThan);
        }
    }
}
