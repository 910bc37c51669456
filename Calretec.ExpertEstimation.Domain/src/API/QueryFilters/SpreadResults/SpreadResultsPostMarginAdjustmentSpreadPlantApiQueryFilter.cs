using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PostMarginAdjustmentSpreadPlant")]
    public class SpreadResultsPostMarginAdjustmentSpreadPlantApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // With no requested value the query passes through unchanged.
            if (!requestModel.PostMarginAdjustmentSpreadPlant.HasValue)
            {
                return toFilter;
            }

            // Same calvetro-match rule as the "other" filter but keyed on plant; rows missing the
            // dictionary or the plant entry are dropped before the indexer runs.
            return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Plant) && p.PostMarginAdjustmentSpread[ResourceType.Plant] == requestModel.PostMarginAdjustmentSpreadPlant.Value);
        }
    }
}
