/*
 * Narrows spread calculation results to items whose hidden-item spread for the Other resource type
 * is strictly above the request's HiddenItemSpreadOtherMoreThan bound, or returns the query
 * unchanged when no bound is given.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{

    [ApiQueryFilterField("HiddenItemSpreadOtherMoreThan")]
    public class SpreadResultsHiddenItemSpreadOtherMoreThanApiQueryFilter
           : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // Without a bound the incoming query is handed back as is, so other filters can still
            // be chained onto it.
            if (!requestModel.HiddenItemSpreadOtherMoreThan.HasValue)
            {
                return toFilter;
            }

            // Items lacking a spread dictionary or an Other entry never match, because the earlier
            // checks short-circuit before the indexer. With a bound of 5, a spread of 6 is kept
            // and exactly 5 is dropped.
            return toFilter.Where(p =>
                          p.HiddenItemSpread != null &&
                          p.HiddenItemSpread.ContainsKey(ResourceType.Other) &&
                          p.HiddenItemSpread[ResourceType.Other] > requestModel.HiddenItemSpreadOtherMoreThan.Value
            );
        }
    }
}
