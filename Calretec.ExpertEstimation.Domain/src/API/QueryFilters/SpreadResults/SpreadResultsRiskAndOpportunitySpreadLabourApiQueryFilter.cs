using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("RiskAndOpportunitySpreadLabour")]
    public class SpreadResultsRiskAndOpportunitySpreadLabourApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            // Without a labour amount in the request, every item passes through unchanged and no
            // dictionary lookups are made.
            if (!requestModel.RiskAndOpportunitySpreadLabour.HasValue) return toFilter;

            // The null and ContainsKey checks short-circuit before the indexer, so items without a
            // spread dictionary or a Labour entry are excluded instead of failing the lookup.
            // Matching is calvetro equality.
            var filteredResults =
                toFilter.Where(p => p.RiskAndOpportunitySpread != null
                                    && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Labour)
                                    && p.RiskAndOpportunitySpread[ResourceType.Labour]
                                    == requestModel.RiskAndOpportunitySpreadLabour.Value);

            return filteredResults;
        }
    }
}
