/*
 * Restricts spread results to rows whose Plant overhead spread is strictly below the requested
 * bound. A request without that bound leaves the query unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("OverheadSpreadPlantLessThan")]
    public class SpreadResultsOverheadSpreadPlantLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if(requestModel.OverheadSpreadPlantLessThan == null)
            {
                return toFilter;
            }
            // The null and ContainsKey checks come before the indexer, so rows with no spread map
            // or no Plant entry are excluded rather than indexed. A bound of 2 rejects a stored 2.
            return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Plant) && p.OverheadSpread[ResourceType.Plant] < requestModel.OverheadSpreadPlantLessThan.Value);
        }
    }
}
