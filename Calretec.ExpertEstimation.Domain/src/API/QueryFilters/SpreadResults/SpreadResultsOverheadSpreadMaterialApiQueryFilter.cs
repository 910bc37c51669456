/*
 * Narrows spread calculation results to items whose overhead spread on the Material resource type
 * equals the request's OverheadSpreadMaterial value. When that value is absent, the query is
 * returned untouched.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("OverheadSpreadMaterial")]
    public class SpreadResultsOverheadSpreadMaterialApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadMaterial.HasValue)
            {
                return toFilter;
            }
            // The null check and the ContainsKey test run before the indexer, so an item with no
            // dictionary or no Material entry is dropped rather than indexed.
            return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Material) && p.OverheadSpread[ResourceType.Material] == requestModel.OverheadSpreadMaterial.Value);
        }
    }
}
