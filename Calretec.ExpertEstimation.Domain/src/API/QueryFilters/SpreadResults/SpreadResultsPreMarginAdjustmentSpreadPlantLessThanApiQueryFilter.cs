/*
 * Keeps only spread results whose pre-margin-adjustment Plant spread is strictly below the
 * request's bound. When no bound is given, the query is returned as it came.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	[ApiQueryFilterField("PreMarginAdjustmentSpreadPlantLessThan")]
	public class
		SpreadResultsPreMarginAdjustmentSpreadPlantLessThanApiQueryFilter : ApiQueryFilter<
			SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
			SpreadResultsRequestModel requestModel)
		{
			if (requestModel.PreMarginAdjustmentSpreadPlantLessThan == null)
				return toFilter;

			// Items with no spread dictionary or no Plant entry never match and are removed. With
			// a bound of 2, a Plant spread of 1.9 stays and a spread of exactly 2 is dropped.
			var result = toFilter.Where(p => p.PreMarginAdjustmentSpread != null &&
				p.PreMarginAdjustmentSpread.ContainsKey(ResourceType.Plant) &&
				p.PreMarginAdjustmentSpread[ResourceType.Plant] <
				requestModel.PreMarginAdjustmentSpreadPlantLessThan.Value);
			return result;
		}
	}
}
