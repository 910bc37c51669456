/*
 * Narrows spread calculation results to rows whose post-margin-adjustment spread for the Other
 * resource type equals the requested value, and returns the query untouched when the request
 * leaves that value unset.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PostMarginAdjustmentSpreadOther")]
    public class SpreadResultsPostMarginAdjustmentSpreadOtherApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadOther.HasValue)
            {
                return toFilter;
            }

            // The null and key checks short-circuit ahead of the indexer, so rows with no spread
            // dictionary or no Other entry are excluded rather than read.
            return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Other) && p.PostMarginAdjustmentSpread[ResourceType.Other] == requestModel.PostMarginAdjustmentSpreadOther.Value);
        }
    }
}
