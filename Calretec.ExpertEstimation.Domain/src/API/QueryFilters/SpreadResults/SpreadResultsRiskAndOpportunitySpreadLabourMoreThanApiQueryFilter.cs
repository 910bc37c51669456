/*
 * Narrows a query of spread calculation results to items whose labour risk-and-opportunity spread
 * is strictly above the requested threshold. When no threshold is given, the query is returned
 * unchanged.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	using System.Linq;

	using Calretec.ExpertEstimation.APIv2Models.RequestModels;
	using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
	using Calretec.ExpertEstimation.Enums;

	[ApiQueryFilterField(nameof(SpreadResultsRequestModel.RiskAndOpportunitySpreadLabourMoreThan))]
	public class SpreadResultsRiskAndOpportunitySpreadLabourMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			if (requestModel.RiskAndOpportunitySpreadLabourMoreThan.HasValue)
			{
				// The null and key checks short-circuit before the indexer, so items without a
				// labour entry are dropped instead of failing. With a threshold of 2, an item at 3
				// passes and one at exactly 2 does not.
				return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Labour) && p.RiskAndOpportunitySpread[ResourceType.Labour] > requestModel.RiskAndOpportunitySpreadLabourMoreThan.Value);
			}
			return toFilter;
		}
	}
}
