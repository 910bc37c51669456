/*
 * Narrows spread item results to those whose hidden material spread is strictly above the
 * request's HiddenItemSpreadMaterialMoreThan value, and leaves the query as is when no value is
 * set.
 */
using Calretec.ExpertEstimation.APIv2Models;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("HiddenItemSpreadMaterialMoreThan")]
    public class SpreadResultsHiddenItemSpreadMaterialMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // A null bound applies no lower limit, so every item is kept.
            if (!requestModel.HiddenItemSpreadMaterialMoreThan.HasValue) return toFilter;
            // Items missing the map or the Material key are excluded, not counted as zero. With a
            // bound of 5, a spread of 7 passes but exactly 5 fails, since the test is strict.
            return toFilter.Where(p => 
            p.HiddenItemSpread != null &&
            p.HiddenItemSpread.ContainsKey(ResourceType.Material) &&
            p.HiddenItemSpread[ResourceType.Material] > requestModel.HiddenItemSpreadMaterialMoreThan.Value);
        }
    }
}
