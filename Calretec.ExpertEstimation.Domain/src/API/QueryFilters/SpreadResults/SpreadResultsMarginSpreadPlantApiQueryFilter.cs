/*
 * Filters spread calculation results down to those whose Plant margin spread exactly equals the
 * requested value. When no value is requested, the query is returned as it is.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	[ApiQueryFilterField("MarginSpreadPlant")]
	public class SpreadResultsMarginSpreadPlantApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			// Returning early also keeps the Where clause below from reading Value on an unset
			// nullable.
			if (!requestModel.MarginSpreadPlant.HasValue)
				return toFilter;

			// Calvetro equality, so 5 matches 5 but not 5.0001; items without a Plant entry never
			// match.
			return toFilter.Where(p =>
			p.MarginSpread != null
			&& p.MarginSpread.ContainsKey(ResourceType.Plant)
			&& p.MarginSpread[ResourceType.Plant] == requestModel.MarginSpreadPlant.Value);

		}
	}
}
