/*
 * Keeps only spread results whose pre-margin adjustment Material spread is strictly above the
 * requested bound, and passes the query through unchanged when no bound is set.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PreMarginAdjustmentSpreadMaterialMoreThan")]
    public class SpreadResultsPreMarginAdjustmentSpreadMaterialMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PreMarginAdjustmentSpreadMaterialMoreThan.HasValue)
            {
                return toFilter;
            }

            // The comparison is strict: with a bound of 10, a spread of 10 is excluded and 11 is
            // kept; a null map or a missing Material key also excludes the row.
            return toFilter.Where(p => p.PreMarginAdjustmentSpread != null && p.PreMarginAdjustmentSpread.ContainsKey(Enums.ResourceType.Material) && p.PreMarginAdjustmentSpread[Enums.ResourceType.Material] > requestModel.PreMarginAdjustmentSpreadMaterialMoreThan.Value);
        }
    }
}
