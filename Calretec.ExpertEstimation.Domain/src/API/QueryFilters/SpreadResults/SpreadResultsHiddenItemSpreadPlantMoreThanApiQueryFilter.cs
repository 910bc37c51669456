/*
 * Narrows spread calculation results to items whose Plant hidden-item spread is strictly above the
 * request's HiddenItemSpreadPlantMoreThan bound, passing the query through when no bound is set.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{

    [ApiQueryFilterField("HiddenItemSpreadPlantMoreThan")]
    public class SpreadResultsHiddenItemSpreadPlantMoreThanApiQueryFilter
           : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // When the bound is unset, returning the input untouched keeps every item in the
            // result.
            if (!requestModel.HiddenItemSpreadPlantMoreThan.HasValue)
            {
                return toFilter;
            }

            // Items without a Plant entry are dropped rather than treated as zero. With a bound of
            // 5, a spread of 6 passes and 5 does not.
            return toFilter.Where(p =>
                          p.HiddenItemSpread != null &&
                          p.HiddenItemSpread.ContainsKey(ResourceType.Plant) &&
                          p.HiddenItemSpread[ResourceType.Plant] > requestModel.HiddenItemSpreadPlantMoreThan.Value
            );
        }
    }
}
