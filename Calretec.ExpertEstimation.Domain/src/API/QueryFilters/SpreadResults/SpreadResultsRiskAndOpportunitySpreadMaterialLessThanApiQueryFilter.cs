/*
 * Restricts spread results to those whose material risk-and-opportunity spread lies strictly below
 * the requested bound. When the bound is absent, the query passes through untouched.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	using System.Linq;

	using Calretec.ExpertEstimation.APIv2Models.RequestModels;
	using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
	using Calretec.ExpertEstimation.Enums;

	[ApiQueryFilterField(nameof(SpreadResultsRequestModel.RiskAndOpportunitySpreadMaterialLessThan))]
	public class SpreadResultsRiskAndOpportunitySpreadMaterialLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			if (requestModel.RiskAndOpportunitySpreadMaterialLessThan.HasValue)
			{
				// The comparison is strict: with a bound of 5, an item at 4 stays and one at 5 is
				// dropped. Items missing the dictionary or the material key never reach the
				// indexer.
				return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Material) && p.RiskAndOpportunitySpread[ResourceType.Material] < requestModel.RiskAndOpportunitySpreadMaterialLessThan.Value);
			}
			return toFilter;
		}
	}
}
