/*
 * Narrows spread calculation results by their ZeroSellText, matching each item's text against the
 * requested ZeroSellText through the HasThePhrase extension.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

/// <summary>
/// Query filter for ZeroSellText field
/// </summary>
[ApiQueryFilterField(nameof(APIv2Models.RequestModels.SpreadResultsRequestModel.ZeroSellText))]
public class SpreadResultsZeroSellTextApiQueryFilter
    : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        // When the request carries no ZeroSellText, nothing is filtered. Otherwise, the request
        // value goes to HasThePhrase unaltered for every item, and only items for which it returns
        // true remain.
        return requestModel.ZeroSellText is null
            ? toFilter
            : toFilter.Where(p => p.ZeroSellText.HasThePhrase(requestModel.ZeroSellText));
    }
}
