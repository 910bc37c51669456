/*
 * Keeps only spread results whose pre-margin adjustment Material spread is strictly below the
 * requested bound; an unset bound returns the query as it came.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PreMarginAdjustmentSpreadMaterialLessThan")]
    public class SpreadResultsPreMarginAdjustmentSpreadMaterialLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PreMarginAdjustmentSpreadMaterialLessThan.HasValue)
            {
                return toFilter;
            }

            // The comparison is strict: with a bound of 10, a Material spread of 9 is kept but 10
            // is dropped, as are rows with no spread map or no Material entry.
            return toFilter.Where(p => p.PreMarginAdjustmentSpread != null && p.PreMarginAdjustmentSpread.ContainsKey(Enums.ResourceType.Material) && p.PreMarginAdjustmentSpread[Enums.ResourceType.Material] < requestModel.PreMarginAdjustmentSpreadMaterialLessThan.Value);
        }
    }
}
