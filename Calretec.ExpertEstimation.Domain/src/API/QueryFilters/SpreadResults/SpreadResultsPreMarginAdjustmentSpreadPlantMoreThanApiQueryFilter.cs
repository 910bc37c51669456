/*
 * Keeps only spread results whose pre-margin-adjustment Plant spread is strictly above the
 * request's bound. A missing bound leaves the query untouched.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	[ApiQueryFilterField("PreMarginAdjustmentSpreadPlantMoreThan")]
	public class
		SpreadResultsPreMarginAdjustmentSpreadPlantMoreThanApiQueryFilter : ApiQueryFilter<
			SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
			SpreadResultsRequestModel requestModel)
		{
			if (requestModel.PreMarginAdjustmentSpreadPlantMoreThan == null)
				return toFilter;

			// The checks short-circuit before the indexer, so an absent Plant entry drops the
			// item. Because the comparison is strict, a bound of 2 keeps a spread of 2.1 and drops
			// a spread of exactly 2.
			var result = toFilter.Where(p => p.PreMarginAdjustmentSpread != null &&
				p.PreMarginAdjustmentSpread.ContainsKey(ResourceType.Plant) &&
				p.PreMarginAdjustmentSpread[ResourceType.Plant] >
				requestModel.PreMarginAdjustmentSpreadPlantMoreThan.Value);
			return result;
		}
	}
}
