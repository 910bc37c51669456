/*
 * Keeps only spread results whose pre-margin adjustment spread for Material equals the requested
 * value, or leaves the query untouched when no value is requested.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PreMarginAdjustmentSpreadMaterial")]
    public class SpreadResultsPreMarginAdjustmentSpreadMaterialApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PreMarginAdjustmentSpreadMaterial.HasValue)
            {
                return toFilter;
            }

            // A null map or a missing Material key excludes the row, and both checks come before
            // the indexer so it only reads a key that exists; with a requested 5, a row holding
            // Material 5 stays.
            return toFilter.Where(p => p.PreMarginAdjustmentSpread != null && p.PreMarginAdjustmentSpread.ContainsKey(Enums.ResourceType.Material) && p.PreMarginAdjustmentSpread[Enums.ResourceType.Material] == requestModel.PreMarginAdjustmentSpreadMaterial.Value);
        }
    }
}
