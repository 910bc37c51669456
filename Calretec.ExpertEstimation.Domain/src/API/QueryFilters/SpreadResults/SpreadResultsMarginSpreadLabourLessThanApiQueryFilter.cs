/*
 * Keeps spread result rows whose labour margin spread is strictly below the requested bound; with
 * no bound the query is returned unchanged.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("MarginSpreadLabourLessThan")]
    public class SpreadResultsMarginSpreadLabourLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.MarginSpreadLabourLessThan is null) return toFilter;

            // The null and ContainsKey guards run before the indexer through short-circuit &&;
            // with bound 0.2, an entry of 0.15 is kept, while 0.2 and rows lacking a Labour entry
            // are not.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.ContainsKey(ResourceType.Labour) && p.MarginSpread[ResourceType.Labour] < requestModel.MarginSpreadLabourLessThan.Value);
        }
    }
}
