namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	using System.Linq;

	using Calretec.ExpertEstimation.APIv2Models.RequestModels;
	using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
	using Calretec.ExpertEstimation.Enums;

	/// <summary>
	/// Only equality is offered for other resources; there is no range filter for them here.
	/// </summary>
	[ApiQueryFilterField(nameof(SpreadResultsRequestModel.RiskAndOpportunitySpreadOther))]
	public class SpreadResultsRiskAndOpportunitySpreadOtherApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			// No value supplied leaves the query untouched.
			if (requestModel.RiskAndOpportunitySpreadOther.HasValue)
			{
				// Calvetro match on the stored value. The null and key guards come first, so items
				// without an other-resource entry never reach the indexer.
				return toFilter.Where(p => p.RiskAndOpportunitySpread != null && p.RiskAndOpportunitySpread.ContainsKey(ResourceType.Other) && p.RiskAndOpportunitySpread[ResourceType.Other] == requestModel.RiskAndOpportunitySpreadOther.Value);
			}
			return toFilter;
		}
	}
}
