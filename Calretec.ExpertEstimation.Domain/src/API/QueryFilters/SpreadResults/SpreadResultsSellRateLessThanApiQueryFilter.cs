/*
 * Narrows spread calculation results to items whose SellRate lies strictly below the requested
 * SellRateLessThan bound.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

/// <summary>
/// Query filter for SellRateLessThan field
/// </summary>
[ApiQueryFilterField(nameof(APIv2Models.RequestModels.SpreadResultsRequestModel.SellRateLessThan))]
public class SpreadResultsSellRateLessThanApiQueryFilter
    : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        // A null bound returns the query unchanged. Otherwise, rows with no SellRate are dropped
        // and the limit is exclusive, so a bound of 10 keeps 9.5 but drops 10.
        return requestModel.SellRateLessThan is { } sellRateLessThan
            ? toFilter.Where(p => p.SellRate.HasValue && p.SellRate.Value < sellRateLessThan)
            : toFilter;
    }
}
