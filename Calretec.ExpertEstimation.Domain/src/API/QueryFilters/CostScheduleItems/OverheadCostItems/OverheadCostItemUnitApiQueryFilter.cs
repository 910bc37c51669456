/*
 * Narrows an overhead cost item query to items whose unit matches the request's Unit via
 * HasThePhrase, and returns the query unchanged when Unit is null.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems
{
    [ApiQueryFilterField("Unit")]
    public class OverheadCostItemUnitApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
        {
            if (requestModel.Unit == null)
            {
                return toFilter;
            }

            // The condition is only attached to the query here; it runs when the caller enumerates
            // the result.
            return toFilter.Where(p => p.Unit.HasThePhrase(requestModel.Unit));
        }
    }
}
