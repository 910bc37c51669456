/*
 * Keeps overhead cost lines whose estimated total is strictly below the requested
 * EstimatedTotalLessThan, adding nothing when that field is null.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems;

using Dtos.CostSchedules;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

[ApiQueryFilterField("EstimatedTotalLessThan")]
public class OverheadCostItemCalculatedResultEstimatedTotalLessThanApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
{
  protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
  {
    if (requestModel.EstimatedTotalLessThan == null)
      return toFilter;

    // The bound is strict: with a limit of 100, a total of 99.99 stays and 100 is dropped.
    return toFilter.Where(p => p.EstimatedTotal < requestModel.EstimatedTotalLessThan);
  }
}
