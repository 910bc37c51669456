/*
 * Keeps overhead cost lines whose estimated quantity equals the requested EstimatedQuantity,
 * leaving the query unchanged when that field is null.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems;

using Dtos.CostSchedules;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

[ApiQueryFilterField("EstimatedQuantity")]
public class OverheadCostItemEstimatedQuantityApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
{
  protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
  {
    if (requestModel.EstimatedQuantity == null)
      return toFilter;

    // This compares the estimated quantity; the plain quantity has its own filter bound to
    // "Quantity".
    return toFilter.Where(p => p.EstimatedQuantity == requestModel.EstimatedQuantity);
  }
}
