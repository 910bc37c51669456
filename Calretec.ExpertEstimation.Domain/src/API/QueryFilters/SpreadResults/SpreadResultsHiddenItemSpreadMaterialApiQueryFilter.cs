/*
 * Narrows spread item results to those whose hidden material spread equals the request's
 * HiddenItemSpreadMaterial value, passing the query through untouched when that value is null.
 */
using Calretec.ExpertEstimation.APIv2Models;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    /// <summary>
    /// Calvetro-match filter on the material hidden spread, bound to the "HiddenItemSpreadMaterial"
    /// request field.
    /// </summary>
    [ApiQueryFilterFieldAttribute("HiddenItemSpreadMaterial")]
    public class SpreadResultsHiddenItemSpreadMaterialApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // An unset request field applies no condition, so the whole query comes back as given.
            if (!requestModel.HiddenItemSpreadMaterial.HasValue) return toFilter;
            // The match is exact: with a request of 5, an item whose Material entry is 5 stays and
            // one at 6 is dropped. Items lacking a spread map or a Material key never match, even
            // a request of zero. The null and key tests come first so the indexer only sees
            // present entries.
            return toFilter.Where(p => 
            p.HiddenItemSpread != null &&
            p.HiddenItemSpread.ContainsKey(ResourceType.Material) &&
            p.HiddenItemSpread[ResourceType.Material] == requestModel.HiddenItemSpreadMaterial.Value);
        }
    }
}
