/*
 * Keeps only results whose Material overhead spread is strictly above the request's
 * OverheadSpreadMaterialMoreThan value. With no bound given, the query is returned unfiltered.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("OverheadSpreadMaterialMoreThan")]
    public class SpreadResultsOverheadSpreadMaterialMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadMaterialMoreThan.HasValue)
            {
                return toFilter;
            }
            // With a bound of 5, an item at 7 stays, while one at exactly 5 is dropped. A null
            // spread or a missing Material key excludes the item before the indexer is reached.
            return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Material) && p.OverheadSpread[ResourceType.Material] > requestModel.OverheadSpreadMaterialMoreThan.Value);
        }
    }
}
