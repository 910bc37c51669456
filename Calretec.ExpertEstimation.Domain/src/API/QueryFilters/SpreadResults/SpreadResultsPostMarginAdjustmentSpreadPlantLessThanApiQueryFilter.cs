/*
 * Keeps only spread results whose post-margin-adjustment spread for the Plant resource type is
 * strictly below the requested bound; an unset bound returns the query unchanged.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PostMarginAdjustmentSpreadPlantLessThan")]
    public class SpreadResultsPostMarginAdjustmentSpreadPlantLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadPlantLessThan.HasValue)
            {
                return toFilter;
            }

            // The comparison is strict: with a bound of 10, a Plant spread of exactly 10 is
            // dropped, and rows missing the dictionary or a Plant entry are filtered out before
            // the indexer is reached.
            return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Plant) && p.PostMarginAdjustmentSpread[ResourceType.Plant] < requestModel.PostMarginAdjustmentSpreadPlantLessThan.Value);
        }
    }
}
