/*
 * Matches spread result items whose hidden item spread, summed over every resource type in the
 * map, equals the requested total. Without a requested total the query is returned unfiltered.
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
	[ApiQueryFilterField("HiddenItemSpreadTotal")]
	public class SpreadResultsHiddenItemSpreadTotalApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			if (!requestModel.HiddenItemSpreadTotal.HasValue)
			{
				return toFilter;
			}

			// Only a null map is excluded; an empty map sums to zero and so matches a requested
			// total of 0. Entries of 3 and 4 sum to 7.
			return toFilter.Where(p => p.HiddenItemSpread != null &&
										p.HiddenItemSpread.Values.Sum() == requestModel.HiddenItemSpreadTotal.Value);
		}
	}
}
