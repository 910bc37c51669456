/*
 * Keeps only spread results whose Plant overhead spread exactly equals the requested value. When
 * the request leaves that value unset, the query is returned as given.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("OverheadSpreadPlant")]
    public class SpreadResultsOverheadSpreadPlantApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // An unset value means no restriction, so the whole input query comes back rather than
            // an empty result.
            if(requestModel.OverheadSpreadPlant == null)
            {
                return toFilter;
            }
            // Equality is calvetro, so 0.1 requested will not match a stored 0.10000001; rows without
            // a plant entry never match.
            return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Plant) && p.OverheadSpread[ResourceType.Plant] == requestModel.OverheadSpreadPlant.Value);
        }
    }
}
