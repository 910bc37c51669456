/*
 * Keeps only spread results whose pre-margin-adjustment labour entry is below the requested bound,
 * and returns the query unchanged when no bound is set.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Domain.API.QueryFilters;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PreMarginAdjustmentSpreadLabourLessThan")]
    public class SpreadResultsPreMarginAdjustmentSpreadLabourLessThanApiQueryFilter
        : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PreMarginAdjustmentSpreadLabourLessThan.HasValue)
            {
                return toFilter;
            }

            // An item is dropped if it has no spread dictionary or no labour key, because both
            // checks run before the indexer. Only the labour entry is compared, so other resource
            // types have no effect. The test is strict: a labour value of 5 passes a bound of 6
            // but not a bound of 5.
            return toFilter
                .Where(p =>
                    p.PreMarginAdjustmentSpread != null
                    && p.PreMarginAdjustmentSpread.ContainsKey(ResourceType.Labour)
                    && p.PreMarginAdjustmentSpread[ResourceType.Labour] < requestModel.PreMarginAdjustmentSpreadLabourLessThan.Value);

        }
    }
}
