/*
 * Narrows spread calculation results to those whose risk-and-opportunity spread for the
 * Subcontract resource type equals the requested value. If the request leaves that value unset,
 * the query comes back unchanged.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("RiskAndOpportunitySpreadSubcontract")]
    public class SpreadResultsRiskAndOpportunitySpreadSubcontractApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadSubcontract.HasValue)
            {
                return toFilter;
            }

            // A row with a null spread map or no Subcontract entry is dropped rather than treated
            // as zero. The ContainsKey check runs before the indexer, so a missing key is never
            // read.
            return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Subcontract) && p.RiskAndOpportunitySpread[ResourceType.Subcontract] == requestModel.RiskAndOpportunitySpreadSubcontract.Value);
        }

    }
}
