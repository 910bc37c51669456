namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems;

using Dtos.CostSchedules;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

/// <summary>
/// The attribute binds this filter to "Id". A supplied id keeps only lines with that calvetro id.
/// </summary>
[ApiQueryFilterField("Id")]
public class OverheadCostItemIdApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
{
  protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
  {
    // A missing id returns the whole list rather than an empty one.
    if (requestModel.Id == null)
      return toFilter;

    return toFilter.Where(p => p.Id == requestModel.Id);
  }
}
