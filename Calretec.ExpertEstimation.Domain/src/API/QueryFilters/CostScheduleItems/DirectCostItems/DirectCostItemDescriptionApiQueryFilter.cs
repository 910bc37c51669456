/*
 * Narrows a direct cost item query to items whose description matches the request's Description
 * through HasThePhrase, and leaves the query as it was when Description is null.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
    [ApiQueryFilterField("Description")]
    public class DirectCostItemDescriptionApiQueryFilter : ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
        {
            // Only null skips the filter; an empty string is still handed to HasThePhrase.
            if (requestModel.Description == null)
            {
                return toFilter;
            }

            return toFilter.Where(p => p.Description.HasThePhrase(requestModel.Description));
        }
    }
}
