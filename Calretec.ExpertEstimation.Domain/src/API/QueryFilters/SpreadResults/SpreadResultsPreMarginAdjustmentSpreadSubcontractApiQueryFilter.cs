using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	[ApiQueryFilterField("PreMarginAdjustmentSpreadSubcontract")]
	public class
		SpreadResultsPreMarginAdjustmentSpreadSubcontractApiQueryFilter : ApiQueryFilter<
			SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
			SpreadResultsRequestModel requestModel)
		{
			// An absent value returns the query unchanged, leaving results unfiltered.
			if (requestModel.PreMarginAdjustmentSpreadSubcontract == null)
				return toFilter;

			// Calvetro equality on the Subcontract spread; items with no dictionary or no Subcontract
			// key never match, so they are dropped whenever a value is supplied.
			var result = toFilter.Where(p => p.PreMarginAdjustmentSpread != null &&
				p.PreMarginAdjustmentSpread.ContainsKey(ResourceType.Subcontract) &&
				p.PreMarginAdjustmentSpread[ResourceType.Subcontract] ==
				requestModel.PreMarginAdjustmentSpreadSubcontract.Value);
			return result;
		}
	}
}
