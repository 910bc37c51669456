/*
 * Narrows a direct cost item query to items whose estimated total equals the request's
 * EstimatedTotal, and passes the query back untouched when the request carries no total.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
    [ApiQueryFilterField("EstimatedTotal")]
    public class DirectCostItemCalculatedResultEstimatedTotalApiQueryFilter : ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
        {
            if (!requestModel.EstimatedTotal.HasValue)
            {
                return toFilter;
            }

            // Where only attaches the condition to the query; it is evaluated when the caller
            // enumerates the result.
            return toFilter.Where(p => p.EstimatedTotal == requestModel.EstimatedTotal);
        }
    }
}
