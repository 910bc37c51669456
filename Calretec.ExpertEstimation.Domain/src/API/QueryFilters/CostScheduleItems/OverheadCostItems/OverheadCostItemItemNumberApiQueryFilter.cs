/*
 * Narrows overhead cost lines by item number through the HasThePhrase extension instead of
 * equality, adding no condition when ItemNumber is null.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems;

using Dtos.CostSchedules;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

[ApiQueryFilterField("ItemNumber")]
public class OverheadCostItemItemNumberApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
{
  protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
  {
    if (requestModel.ItemNumber == null)
      return toFilter;

    // The item number is matched as text, the same way as Description, unlike LineNumber, which
    // uses equality.
    return toFilter.Where(p => p.ItemNumber.HasThePhrase(requestModel.ItemNumber));
  }
}
