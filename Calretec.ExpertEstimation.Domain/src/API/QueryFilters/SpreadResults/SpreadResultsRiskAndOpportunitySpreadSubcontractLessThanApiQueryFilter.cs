/*
 * Keeps only spread results whose Subcontract risk-and-opportunity spread is strictly below the
 * requested limit. If no limit is given, the query comes back unchanged.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("RiskAndOpportunitySpreadSubcontractLessThan")]
    public class SpreadResultsRiskAndOpportunitySpreadSubcontractLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.RiskAndOpportunitySpreadSubcontractLessThan.HasValue)
            {
                return toFilter;
            }

            // The comparison is strict: with a limit of 5, an entry of 4 passes but an entry of 5
            // is dropped. Rows with no spread map or no Subcontract entry are excluded too.
            return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Subcontract) && p.RiskAndOpportunitySpread[ResourceType.Subcontract] < requestModel.RiskAndOpportunitySpreadSubcontractLessThan.Value);
        }

    }
}
