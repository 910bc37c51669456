/*
 * Keeps spread results whose NominationValue is strictly below the requested bound. An unset bound
 * returns the query unfiltered.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
  [ApiQueryFilterField("NominationValueLessThan")]
  public class SpreadResultsNominationValueLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
  {
    protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
    {
      if (!requestModel.NominationValueLessThan.HasValue)
      {
        return toFilter;
      }

      // The bound itself is excluded: with a limit of 10, a value of 9 stays and 10 is dropped.
      return toFilter.Where(p => p.NominationValue < requestModel.NominationValueLessThan.Value);
    }
  }
}
