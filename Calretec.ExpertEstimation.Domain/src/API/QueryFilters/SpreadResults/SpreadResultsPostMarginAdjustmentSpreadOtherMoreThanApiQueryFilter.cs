/*
 * Keeps only spread results whose post-margin-adjustment spread for the Other resource type is
 * strictly above the requested bound; an unset bound leaves the query unfiltered.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PostMarginAdjustmentSpreadOtherMoreThan")]
    public class SpreadResultsPostMarginAdjustmentSpreadOtherMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadOtherMoreThan.HasValue)
            {
                return toFilter;
            }

            // The comparison is strict: with a bound of 5, an Other spread of exactly 5 is dropped
            // while 5.5 is kept, and rows without the dictionary or an Other entry never match.
            return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Other) && p.PostMarginAdjustmentSpread[ResourceType.Other] > requestModel.PostMarginAdjustmentSpreadOtherMoreThan.Value);
        }
    }
}
