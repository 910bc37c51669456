/*
 * Narrows an overhead cost item query by matching each item's resource name against the request's
 * ResourceName with HasThePhrase, and returns the query untouched when no name is sent.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems
{
    [ApiQueryFilterField("ResourceName")]
    public class OverheadCostItemResourceNameApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
        {
            // Only null counts as absent here; an empty name still reaches HasThePhrase.
            if (requestModel.ResourceName == null)
            {
                return toFilter;
            }

            return toFilter.Where(p => p.ResourceName.HasThePhrase(requestModel.ResourceName));
        }
    }
}
