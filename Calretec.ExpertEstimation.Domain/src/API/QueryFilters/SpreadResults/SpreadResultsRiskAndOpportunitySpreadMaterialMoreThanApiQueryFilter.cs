/*
 * Restricts spread results to those whose material risk-and-opportunity spread is strictly above
 * the requested bound. Without a bound, the query is returned as is.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	using System.Linq;

	using Calretec.ExpertEstimation.APIv2Models.RequestModels;
	using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
	using Calretec.ExpertEstimation.Enums;

	[ApiQueryFilterField(nameof(SpreadResultsRequestModel.RiskAndOpportunitySpreadMaterialMoreThan))]
	public class SpreadResultsRiskAndOpportunitySpreadMaterialMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			if (requestModel.RiskAndOpportunitySpreadMaterialMoreThan.HasValue)
			{
				// Items lacking a spread dictionary or a material entry are excluded by the
				// earlier guards. For a bound of 1, a value of 2 passes, while exactly 1 fails the
				// strict comparison.
				return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Material) && p.RiskAndOpportunitySpread[ResourceType.Material] > requestModel.RiskAndOpportunitySpreadMaterialMoreThan.Value);
			}
			return toFilter;
		}
	}
}
