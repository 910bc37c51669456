/*
 * Narrows spread calculation results to rows whose overhead spread for the Other resource type is
 * strictly above the requested bound. When the request sends no bound, the query passes through
 * unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("OverheadSpreadOtherMoreThan")]
    public class SpreadResultsOverheadSpreadOtherMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if(requestModel.OverheadSpreadOtherMoreThan == null)
            {
                return toFilter;
            }
            // Rows with a null spread map or no Other entry are excluded. With a bound of 5, a
            // stored 5 fails and 5.1 passes.
            return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Other) && p.OverheadSpread[ResourceType.Other] > requestModel.OverheadSpreadOtherMoreThan.Value);
        }
    }
}
