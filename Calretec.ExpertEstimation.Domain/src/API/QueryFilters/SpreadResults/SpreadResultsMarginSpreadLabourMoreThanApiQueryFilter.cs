/*
 * Narrows a query of spread-result items to those whose labour margin spread is above the
 * request's MarginSpreadLabourMoreThan bound, and leaves the query unchanged when no bound is
 * given.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("MarginSpreadLabourMoreThan")]
    public class SpreadResultsMarginSpreadLabourMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.MarginSpreadLabourMoreThan.HasValue)
                return toFilter;

            // The comparison is strict, so with a bound of 5 a stored 5 is dropped and a 6 kept.
            // Items without a MarginSpread or a labour entry never match.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.ContainsKey(ResourceType.Labour) && p.MarginSpread[ResourceType.Labour] > requestModel.MarginSpreadLabourMoreThan.Value);
        }
    }
}
