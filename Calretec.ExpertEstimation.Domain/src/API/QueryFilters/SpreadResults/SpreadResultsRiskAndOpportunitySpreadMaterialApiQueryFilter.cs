/*
 * Keeps only spread results whose material risk-and-opportunity spread equals the requested value.
 * A request without that value returns the query as it came in.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	using System.Linq;

	using Calretec.ExpertEstimation.APIv2Models.RequestModels;
	using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
	using Calretec.ExpertEstimation.Enums;

	[ApiQueryFilterField(nameof(SpreadResultsRequestModel.RiskAndOpportunitySpreadMaterial))]
	public class SpreadResultsRiskAndOpportunitySpreadMaterialApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			if (requestModel.RiskAndOpportunitySpreadMaterial.HasValue)
			{
				// This is an exact match. Items with no spread dictionary or no material key are
				// excluded by the guards before the indexer is evaluated.
				return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Material) && p.RiskAndOpportunitySpread[ResourceType.Material] == requestModel.RiskAndOpportunitySpreadMaterial.Value);
			}
			return toFilter;
		}
	}
}
