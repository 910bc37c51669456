using System.Linq;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    /// <summary>
    /// Binds the calvetro-match filter to its request field.
    /// </summary>
    [ApiQueryFilterField(nameof(SpreadResultsRequestModel.RiskAndOpportunitySpreadPlant))]
    public class SpreadResultsRiskAndOpportunitySpreadPlantApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // An absent value returns the query untouched; nothing is excluded.
            if (!requestModel.RiskAndOpportunitySpreadPlant.HasValue)
                return toFilter;

            // Calvetro equality, so only a spread identical to the requested value matches. Rows
            // without a Plant entry are dropped.
            return toFilter
                .Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Plant) && p.RiskAndOpportunitySpread[ResourceType.Plant] == requestModel.RiskAndOpportunitySpreadPlant.Value);
        }
    }
}
