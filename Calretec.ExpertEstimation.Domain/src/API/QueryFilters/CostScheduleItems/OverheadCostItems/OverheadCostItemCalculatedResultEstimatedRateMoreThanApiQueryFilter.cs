/*
 * Keeps overhead cost schedule items whose estimated rate is strictly above EstimatedRateMoreThan;
 * with a bound of 5, an item rated 5 is left out and one rated 5.5 is kept.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems
{
    [ApiQueryFilterField("EstimatedRateMoreThan")]
    public class OverheadCostItemCalculatedResultEstimatedRateMoreThanApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
        {
            // A missing bound leaves the query unfiltered.
            if (requestModel.EstimatedRateMoreThan == null)
                return toFilter;
            else
                return toFilter.Where(p => p.EstimatedRate > requestModel.EstimatedRateMoreThan);
        }
    }
}
