/*
 * Keeps spread results whose pre-margin adjustment spread for Other lies strictly below the
 * requested bound, returning the query unchanged when no bound is given.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PreMarginAdjustmentSpreadOtherLessThan")]
    public class SpreadResultsPreMarginAdjustmentSpreadOtherLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PreMarginAdjustmentSpreadOtherLessThan.HasValue)
            {
                return toFilter;
            }

            // With a bound of 10, an Other spread of 9 passes and 10 fails; rows without a spread
            // map or an Other entry never match.
            return toFilter.Where(p => p.PreMarginAdjustmentSpread != null && p.PreMarginAdjustmentSpread.ContainsKey(Enums.ResourceType.Other) && p.PreMarginAdjustmentSpread[Enums.ResourceType.Other] < requestModel.PreMarginAdjustmentSpreadOtherLessThan.Value);
        }
    }
}
