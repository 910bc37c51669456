/*
 * Narrows a query of spread calculation item results to those whose formula satisfies HasThePhrase
 * against the request's Formula value, or leaves the query unchanged when the request gives no
 * formula.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

[ApiQueryFilterField(nameof(SpreadResultsRequestModel.Formula))]
public class SpreadResultsFormulaApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        // Only null skips filtering; an empty string is still passed to HasThePhrase.
        if (requestModel.Formula is null)
            return toFilter;

        return toFilter.Where(p => p.Formula.HasThePhrase(requestModel.Formula));
    }
}
