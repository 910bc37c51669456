/*
 * Filters spread calculation results down to those whose Plant margin spread is strictly below the
 * requested bound. When no bound is given, the query passes through unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	[ApiQueryFilterField("MarginSpreadPlantLessThan")]
	public class SpreadResultsMarginSpreadPlantLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			if (!requestModel.MarginSpreadPlantLessThan.HasValue)
				return toFilter;

			// Results with no margin spread map or no Plant entry are dropped rather than treated
			// as zero. With a bound of 10, a value of 9 is kept and 10 is dropped.
			return toFilter.Where(p => 
			p.MarginSpread != null 
			&& p.MarginSpread.ContainsKey(ResourceType.Plant)
			&& p.MarginSpread[ResourceType.Plant] < requestModel.MarginSpreadPlantLessThan.Value);
		}
	}
}
