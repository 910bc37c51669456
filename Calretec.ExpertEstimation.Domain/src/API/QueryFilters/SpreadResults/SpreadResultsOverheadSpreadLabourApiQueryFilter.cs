/*
 * Keeps spread results whose Labour entry in the overhead spread equals the requested value. When
 * no value is requested, the query passes through.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
  [ApiQueryFilterField("OverheadSpreadLabour")]
  public class SpreadResultsOverheadSpreadLabourApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
  {
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
    {
      if (!requestModel.OverheadSpreadLabour.HasValue)
      {
        return toFilter;
      }

      // Items with a null OverheadSpread or no Labour key are dropped. The && checks run left to
      // right, so the indexer is reached only after both checks pass.
      return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Labour) && p.OverheadSpread[ResourceType.Labour] == requestModel.OverheadSpreadLabour.Value);
    }
  }
}
