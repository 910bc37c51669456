/*
 * Keeps spread result rows whose item number passes the HasThePhrase test against the requested
 * text; with no text requested the rows pass through.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("ItemNumber")]
    public class SpreadResultsItemNumberApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.ItemNumber is null) return toFilter;

            // Matching is delegated to HasThePhrase rather than ==, so its rules decide what
            // counts as a hit.
            return toFilter.Where(p => p.ItemNumber.HasThePhrase(requestModel.ItemNumber));
        }
    }
}
