/*
 * Keeps spread result items whose hidden item spread, summed over all resource types, is strictly
 * above the requested bound. With no bound set, every item passes.
 */
using Autofac.Features.AttributeFilters;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;
using Microsoft.IO;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
	[ApiQueryFilterField("HiddenItemSpreadTotalMoreThan")]
	public class SpreadResultsHiddenItemSpreadTotalMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			if (!requestModel.HiddenItemSpreadTotalMoreThan.HasValue)
			{
				return toFilter;
			}

			// Only a null map is excluded; an empty map sums to zero and passes only a bound below
			// 0. Entries of 3 and 4 sum to 7, which passes a bound of 6 but not 7.
			return toFilter.Where(p => p.HiddenItemSpread != null &&
										p.HiddenItemSpread.Values.Sum() > requestModel.HiddenItemSpreadTotalMoreThan.Value);
		}
	}
}
