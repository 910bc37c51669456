/*
 * Keeps overhead cost schedule items whose estimated rate is strictly below the request's
 * EstimatedRateLessThan, so an item at exactly the bound is dropped.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems
{
    [ApiQueryFilterField("EstimatedRateLessThan")]
    public class OverheadCostItemCalculatedResultEstimatedRateLessThanApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
        {
            // With no bound given the query passes through unchanged; returning it as
            // IQueryable<object> works through covariance, so the same items come back.
            if (requestModel.EstimatedRateLessThan == null)
                return toFilter;
            else
                return toFilter.Where(p => p.EstimatedRate < requestModel.EstimatedRateLessThan);
        }
    }
}
