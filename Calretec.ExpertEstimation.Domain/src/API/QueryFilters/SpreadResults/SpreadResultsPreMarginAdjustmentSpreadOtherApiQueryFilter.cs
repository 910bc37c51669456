/*
 * Matches spread results whose pre-margin adjustment spread for the Other resource type equals the
 * requested value; an absent request value leaves the query unfiltered.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PreMarginAdjustmentSpreadOther")]
    public class SpreadResultsPreMarginAdjustmentSpreadOtherApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PreMarginAdjustmentSpreadOther.HasValue)
            {
                return toFilter;
            }

            // Only the Other entry is compared, so a row with a matching Material value but no
            // Other key is dropped, and the null and key checks keep the indexer from reading an
            // absent entry.
            return toFilter.Where(p => p.PreMarginAdjustmentSpread != null && p.PreMarginAdjustmentSpread.ContainsKey(Enums.ResourceType.Other) && p.PreMarginAdjustmentSpread[Enums.ResourceType.Other] == requestModel.PreMarginAdjustmentSpreadOther.Value);
        }
    }
}
