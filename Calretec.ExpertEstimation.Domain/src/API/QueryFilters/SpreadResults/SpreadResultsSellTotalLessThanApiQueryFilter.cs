/*
 * Narrows spread calculation results to items whose SellTotal lies strictly below the requested
 * SellTotalLessThan bound.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

/// <summary>
/// Query filter for SellTotalLessThan field
/// </summary>
[ApiQueryFilterField(nameof(APIv2Models.RequestModels.SpreadResultsRequestModel.SellTotalLessThan))]
public class SpreadResultsSellTotalLessThanApiQueryFilter
    : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        // With no bound the query is returned unchanged. Otherwise, rows without a SellTotal never
        // match and the comparison is exclusive, so a bound of 1000 keeps 999 but drops 1000.
        return requestModel.SellTotalLessThan is { } sellTotalLessThan
            ? toFilter.Where(p => p.SellTotal.HasValue && p.SellTotal.Value < sellTotalLessThan)
            : toFilter;
    }
}
