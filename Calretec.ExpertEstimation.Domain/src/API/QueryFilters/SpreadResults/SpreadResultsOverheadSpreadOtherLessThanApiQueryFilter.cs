/*
 * Keeps only results whose Other overhead spread is strictly below the request's
 * OverheadSpreadOtherLessThan value. When that bound is unset, the query passes through unchanged.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("OverheadSpreadOtherLessThan")]
    public class SpreadResultsOverheadSpreadOtherLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadOtherLessThan.HasValue)
            {
                return toFilter;
            }
            // With a bound of 2, an item at 1 stays, while items at exactly 2 or lacking an Other
            // entry are dropped. The && order guards the indexer.
            return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Other) && p.OverheadSpread[ResourceType.Other] < requestModel.OverheadSpreadOtherLessThan.Value);
        }
    }
}
