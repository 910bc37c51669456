/*
 * Keeps only spread calculation item results whose hidden item spread holds a Labour entry exactly
 * equal to the requested value, or leaves the query unchanged when the request gives no value.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

[ApiQueryFilterField(nameof(SpreadResultsRequestModel.HiddenItemSpreadLabour))]
public class SpreadResultsHiddenItemSpreadLabourApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        if (!requestModel.HiddenItemSpreadLabour.HasValue)
            return toFilter;
        // Items with a null dictionary or no Labour key are dropped rather than matched. The null
        // and ContainsKey checks come before the indexer, so in-memory evaluation only reads a key
        // that exists.
        return toFilter.Where(p => p.HiddenItemSpread != null && p.HiddenItemSpread.ContainsKey(ResourceType.Labour) && p.HiddenItemSpread[ResourceType.Labour] == requestModel.HiddenItemSpreadLabour.Value);
    }
}
