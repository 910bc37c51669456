/*
 * Keeps only spread calculation item results whose Labour hidden item spread is strictly below the
 * requested limit, or leaves the query unchanged when the request gives no limit.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

[ApiQueryFilterField(nameof(SpreadResultsRequestModel.HiddenItemSpreadLabourLessThan))]
public class SpreadResultsHiddenItemSpreadLabourLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        if (!requestModel.HiddenItemSpreadLabourLessThan.HasValue)
            return toFilter;
        // The comparison is strict: with a limit of 5, an item whose Labour entry is 5 is dropped
        // and one with 4 is kept. Items with a null dictionary or no Labour key are also dropped.
        return toFilter.Where(p => p.HiddenItemSpread != null && p.HiddenItemSpread.ContainsKey(ResourceType.Labour) && p.HiddenItemSpread[ResourceType.Labour] < requestModel.HiddenItemSpreadLabourLessThan.Value);
    }
}
