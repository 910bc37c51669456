/*
 * Narrows a query of spread results to items whose pre-margin-adjustment spread for the Other
 * resource type is strictly above the request's bound. With no bound, the query comes back
 * unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	[ApiQueryFilterField("PreMarginAdjustmentSpreadOtherMoreThan")]
	public class
		SpreadResultsPreMarginAdjustmentSpreadOtherMoreThanApiQueryFilter : ApiQueryFilter<
			SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
			SpreadResultsRequestModel requestModel)
		{
			if (requestModel.PreMarginAdjustmentSpreadOtherMoreThan == null)
				return toFilter;

			// The null and key checks short-circuit ahead of the indexer, so items with no
			// dictionary or no Other entry are dropped. With a bound of 3, a spread of 3 is
			// removed and 3.5 is kept.
			var result = toFilter.Where(p => p.PreMarginAdjustmentSpread != null &&
				p.PreMarginAdjustmentSpread.ContainsKey(ResourceType.Other) &&
				p.PreMarginAdjustmentSpread[ResourceType.Other] >
				requestModel.PreMarginAdjustmentSpreadOtherMoreThan.Value);
			return result;
		}
	}
}
