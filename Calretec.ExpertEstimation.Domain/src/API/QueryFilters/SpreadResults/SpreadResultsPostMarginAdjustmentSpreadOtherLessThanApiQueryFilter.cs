/*
 * Keeps only spread results whose post-margin-adjustment spread for the Other resource type is
 * strictly below the requested bound; when no bound is given, the query passes through unfiltered.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PostMarginAdjustmentSpreadOtherLessThan")]
    public class SpreadResultsPostMarginAdjustmentSpreadOtherLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadOtherLessThan.HasValue)
            {
                return toFilter;
            }

            // The comparison is strict: with a bound of 5, a row whose Other spread is exactly 5
            // is dropped, and so is any row lacking the dictionary or an Other entry.
            return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Other) && p.PostMarginAdjustmentSpread[ResourceType.Other] < requestModel.PostMarginAdjustmentSpreadOtherLessThan.Value);
        }
    }
}
