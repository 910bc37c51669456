/*
 * Narrows spread calculation results to items whose Plant hidden-item spread is strictly below the
 * request's HiddenItemSpreadPlantLessThan bound; with no bound, the query is returned unchanged.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{

    [ApiQueryFilterField("HiddenItemSpreadPlantLessThan")]
    public class SpreadResultsHiddenItemSpreadPlantLessThanApiQueryFilter
           : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // No bound means no restriction, so the original query is returned.
            if (!requestModel.HiddenItemSpreadPlantLessThan.HasValue)
            {
                return toFilter;
            }

            // Null dictionaries and missing Plant entries fail the first two checks and are
            // excluded. With a bound of 5, a spread of 4 passes and 5 does not.
            return toFilter.Where(p =>
                          p.HiddenItemSpread != null &&
                          p.HiddenItemSpread.ContainsKey(ResourceType.Plant) &&
                          p.HiddenItemSpread[ResourceType.Plant] < requestModel.HiddenItemSpreadPlantLessThan.Value
            );
        }
    }
}
