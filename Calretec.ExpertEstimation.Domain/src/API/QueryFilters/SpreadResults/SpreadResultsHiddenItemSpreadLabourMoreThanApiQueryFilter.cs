/*
 * Narrows a query of spread calculation item results to those whose hidden labour spread is
 * strictly greater than the request's HiddenItemSpreadLabourMoreThan value, and returns the query
 * unchanged when that value is null.
 */
using Calretec.ExpertEstimation.APIv2Models;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("HiddenItemSpreadLabourMoreThan")]
    public class SpreadResultsHiddenItemSpreadLabourMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // A null bound means no labour limit was asked for, so every item is kept.
            if (!requestModel.HiddenItemSpreadLabourMoreThan.HasValue) return toFilter;
            // Items with no spread map or no Labour entry are dropped rather than read as zero.
            // The checks precede the indexer so a missing key is not looked up. With a bound of
            // 10, a spread of 12 passes and exactly 10 fails.
            return toFilter.Where(p => 
            p.HiddenItemSpread != null &&
            p.HiddenItemSpread.ContainsKey(ResourceType.Labour) &&
            p.HiddenItemSpread[ResourceType.Labour] > requestModel.HiddenItemSpreadLabourMoreThan.Value);
        }
    }
}
