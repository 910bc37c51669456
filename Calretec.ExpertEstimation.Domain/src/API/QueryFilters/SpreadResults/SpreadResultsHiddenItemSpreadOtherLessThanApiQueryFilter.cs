/*
 * Narrows spread calculation results to items whose hidden-item spread for the Other resource type
 * is strictly below the request's HiddenItemSpreadOtherLessThan bound; with no bound sent, the
 * query passes through unchanged.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("HiddenItemSpreadOtherLessThan")]
    public class SpreadResultsHiddenItemSpreadOtherLessThanApiQueryFilter
           : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // A missing bound means this filter does not apply, so no Where clause is added.
            if (!requestModel.HiddenItemSpreadOtherLessThan.HasValue)
            {
                return toFilter;
            }

            // Items with a null spread dictionary or no Other entry are dropped, and the && order
            // means the indexer is reached only once the entry is known to exist. With a bound of
            // 5, an Other spread of 4 is kept and exactly 5 is dropped.
            return toFilter.Where(p =>
                          p.HiddenItemSpread != null &&
                          p.HiddenItemSpread.ContainsKey(ResourceType.Other) &&
                          p.HiddenItemSpread[ResourceType.Other] < requestModel.HiddenItemSpreadOtherLessThan.Value
            );
        }
    }
}
