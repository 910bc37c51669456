/*
 * Narrows spread calculation results to those whose Description contains the requested phrase, as
 * judged by HasThePhrase. A request with no Description leaves the query untouched.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("Description")]
    public class SpreadResultsDescriptionApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // Only a null Description skips filtering.
            if (requestModel.Description == null)
            {
                return toFilter;
            }

            // This only builds the predicate; HasThePhrase is called for each item when the
            // returned query is enumerated.
            return toFilter.Where(p => p.Description.HasThePhrase(requestModel.Description));
        }
    }
}
