/*
 * Narrows spread calculation results by the request's NominationType text, under the field name
 * "NominationType". When none is sent, the query is left untouched.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
  [ApiQueryFilterField("NominationType")]
  public class SpreadResultsNominationTypeApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
  {
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
    {
      // A null NominationType means the caller set no filter, so every item is kept.
      if (requestModel.NominationType == null)
      {
        return toFilter;
      }

      return toFilter.Where(p => p.NominationType.ToString().HasThePhrase(requestModel.NominationType));
    }
  }
}
