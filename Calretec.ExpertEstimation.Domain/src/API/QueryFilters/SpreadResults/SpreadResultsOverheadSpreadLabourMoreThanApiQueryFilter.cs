/*
 * Keeps spread results whose Labour overhead spread is strictly above the requested bound. When
 * the bound is unset, the query is returned unchanged.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
  [ApiQueryFilterField("OverheadSpreadLabourMoreThan")]
  public class SpreadResultsOverheadSpreadLabourMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
  {
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
    {
      if (!requestModel.OverheadSpreadLabourMoreThan.HasValue)
      {
        return toFilter;
      }

      // Null spreads and spreads lacking a Labour key are excluded before the indexer runs. A
      // bound of 5 keeps a Labour value of 6 but drops 5.
      return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Labour) && p.OverheadSpread[ResourceType.Labour] > requestModel.OverheadSpreadLabourMoreThan.Value);
    }
  }
}
