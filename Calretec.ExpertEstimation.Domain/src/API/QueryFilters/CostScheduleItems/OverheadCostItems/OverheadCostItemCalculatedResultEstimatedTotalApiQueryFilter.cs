/*
 * Keeps only overhead cost lines whose estimated total equals the requested EstimatedTotal; when
 * no value is given the query passes through untouched.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems;

using Dtos.CostSchedules;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

[ApiQueryFilterField("EstimatedTotal")]
public class OverheadCostItemCalculatedResultEstimatedTotalApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
{
  protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
  {
    if (requestModel.EstimatedTotal == null)
      return toFilter;

    // Exact equality, so a requested 100 matches only 100, not 100.01.
    return toFilter.Where(p => p.EstimatedTotal == requestModel.EstimatedTotal);
  }
}
