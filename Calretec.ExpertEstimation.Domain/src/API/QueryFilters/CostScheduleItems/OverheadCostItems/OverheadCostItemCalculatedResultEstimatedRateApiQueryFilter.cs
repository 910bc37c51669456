/*
 * Narrows overhead cost schedule items to those whose estimated rate equals the request's
 * EstimatedRate, or leaves them untouched when no rate is given.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems
{
    [ApiQueryFilterField("EstimatedRate")]
    public class OverheadCostItemCalculatedResultEstimatedRateApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
        {
            // A null EstimatedRate means the caller set no rate, so the query comes back
            // unfiltered.
            if (requestModel.EstimatedRate == null)
                return toFilter;
            else
                return toFilter.Where(p => p.EstimatedRate == requestModel.EstimatedRate);
        }
    }
}
