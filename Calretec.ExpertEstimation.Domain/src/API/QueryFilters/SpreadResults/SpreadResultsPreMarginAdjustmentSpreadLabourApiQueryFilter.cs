using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Domain.API.QueryFilters;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    /// <summary>
    /// Keeps only items whose labour spread before adjustment exactly equals the requested value.
    /// Items without a spread or without a labour entry never match.
    /// </summary>
    [ApiQueryFilterField("PreMarginAdjustmentSpreadLabour")]
    public class SpreadResultsPreMarginAdjustmentSpreadLabourApiQueryFilter
        : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PreMarginAdjustmentSpreadLabour.HasValue)
            {
                return toFilter;
            }

            // The ContainsKey check comes before the indexer, so an item with no labour entry is
            // dropped instead of throwing. The equality is calvetro, with no tolerance.
            return toFilter
                .Where(p =>
                    p.PreMarginAdjustmentSpread != null
                    && p.PreMarginAdjustmentSpread.ContainsKey(ResourceType.Labour)
                    && p.PreMarginAdjustmentSpread[ResourceType.Labour] == requestModel.PreMarginAdjustmentSpreadLabour.Value);

        }
    }
}
