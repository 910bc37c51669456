using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	[ApiQueryFilterField("PreMarginAdjustmentSpreadPlant")]
	public class
		SpreadResultsPreMarginAdjustmentSpreadPlantApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto,
			SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
			SpreadResultsRequestModel requestModel)
		{
			// Without a requested value every item passes through untouched.
			if (requestModel.PreMarginAdjustmentSpreadPlant == null)
				return toFilter;

			// Calvetro equality on the Plant spread; items lacking a spread dictionary or a Plant key
			// never match. A Plant spread of 2.5 matches only a request value of 2.5.
			var result = toFilter.Where(p => p.PreMarginAdjustmentSpread != null &&
				p.PreMarginAdjustmentSpread.ContainsKey(ResourceType.Plant) &&
				p.PreMarginAdjustmentSpread[ResourceType.Plant] ==
				requestModel.PreMarginAdjustmentSpreadPlant.Value);
			return result;
		}
	}
}
