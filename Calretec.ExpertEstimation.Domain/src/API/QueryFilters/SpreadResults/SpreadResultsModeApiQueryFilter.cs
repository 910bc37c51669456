/*
 * Narrows a queryable of spread calculation results by the request's Mode text, under the field
 * name "Mode". When no Mode is sent, the sequence passes through unchanged.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
  [ApiQueryFilterField("Mode")]
  public class SpreadResultsModeApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
  {
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
    {
      if (requestModel.Mode == null)
      {
        return toFilter;
      }

      // Converts each item's Mode to a string and keeps the item only where HasThePhrase matches
      // it against the requested text.
      return toFilter.Where(p => p.Mode.ToString().HasThePhrase(requestModel.Mode));
    }
  }
}
