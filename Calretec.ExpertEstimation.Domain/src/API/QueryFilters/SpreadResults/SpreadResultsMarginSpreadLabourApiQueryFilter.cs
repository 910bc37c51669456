/*
 * Keeps spread result rows whose labour margin spread equals the requested value, looking it up in
 * the MarginSpread map keyed by ResourceType.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("MarginSpreadLabour")]
    public class SpreadResultsMarginSpreadLabourApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.MarginSpreadLabour is null) return toFilter;

            // The null map and missing Labour key are tested first, so the indexer is never
            // reached on rows lacking a labour entry; such rows are excluded.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.ContainsKey(ResourceType.Labour) && p.MarginSpread[ResourceType.Labour] == requestModel.MarginSpreadLabour.Value);
        }
    }
}
