/*
 * Keeps overhead cost lines whose line number equals the requested LineNumber; a null LineNumber
 * returns the query as given.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.OverheadCostItems;

using Dtos.CostSchedules;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

[ApiQueryFilterField("LineNumber")]
public class OverheadCostItemLineNumberApiQueryFilter : ApiQueryFilter<OverheadCostScheduleItemDto, OverheadCostsRequestModel>
{
  /// <summary>
  /// The filtered query is returned without running it, so the condition is only applied when the
  /// caller enumerates the result.
  /// </summary>
  protected override IQueryable<object> DoFilter(IQueryable<OverheadCostScheduleItemDto> toFilter, OverheadCostsRequestModel requestModel)
  {
    if (requestModel.LineNumber == null)
      return toFilter;

    return toFilter.Where(p => p.LineNumber == requestModel.LineNumber);
  }
}
