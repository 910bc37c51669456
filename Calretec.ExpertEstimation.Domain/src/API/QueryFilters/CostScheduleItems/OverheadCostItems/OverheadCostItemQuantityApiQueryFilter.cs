namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems;

using Dtos.CostSchedules;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

/// <summary>
/// The attribute binds this filter to "Quantity". It compares the plain quantity, not the estimated
/// quantity, by calvetro equality.
/// </summary>
[ApiQueryFilterField("Quantity")]
public class OverheadCostItemQuantityApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
{
  protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
  {
    // A missing quantity leaves the list as it came in.
    if (requestModel.Quantity == null)
      return toFilter;

    return toFilter.Where(p => p.Quantity == requestModel.Quantity);
  }
}
