/*
 * Narrows overhead cost lines by description through the HasThePhrase extension rather than
 * equality, skipping the condition when Description is null.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems;

using Dtos.CostSchedules;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

[ApiQueryFilterField("Description")]
public class OverheadCostItemDescriptionApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
{
  protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
  {
    if (requestModel.Description == null)
      return toFilter;

    // Only the request's Description is passed as the phrase; what counts as a match is decided by
    // HasThePhrase.
    return toFilter.Where(p => p.Description.HasThePhrase(requestModel.Description));
  }
}
