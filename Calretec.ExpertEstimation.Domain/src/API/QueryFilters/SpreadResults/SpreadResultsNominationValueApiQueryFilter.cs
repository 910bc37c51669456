/*
 * Keeps only spread results whose NominationValue equals the requested value, under the field name
 * "NominationValue".
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
  [ApiQueryFilterField("NominationValue")]
  public class SpreadResultsNominationValueApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
  {
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
    {
      // An empty nullable means no filter, so the input query is returned as is. A requested value
      // of zero still has a value and therefore still filters.
      if (!requestModel.NominationValue.HasValue)
      {
        return toFilter;
      }

      // Calvetro equality on the nomination value; items whose value differs at all are dropped.
      return toFilter.Where(p => p.NominationValue == requestModel.NominationValue.Value);
    }
  }
}
