/*
 * Narrows spread calculation results by their Unit text, matching each item's Unit against the
 * requested Unit through the HasThePhrase extension.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

/// <summary>
/// Query filter for Unit field
/// </summary>
[ApiQueryFilterField(nameof(APIv2Models.RequestModels.SpreadResultsRequestModel.Unit))]
public class SpreadResultsUnitApiQueryFilter
    : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        // A null Unit leaves the query unchanged. Any other value is passed as is, with no
        // trimming or checks here, and an item is kept where HasThePhrase returns true.
        return requestModel.Unit is null ? toFilter : toFilter.Where(p => p.Unit.HasThePhrase(requestModel.Unit));
    }
}
