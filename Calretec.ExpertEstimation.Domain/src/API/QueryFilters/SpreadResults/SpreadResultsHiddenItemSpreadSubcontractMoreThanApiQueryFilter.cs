/*
 * Keeps only spread result items whose hidden item Subcontract spread is strictly above the
 * requested bound, and passes every item through when no bound is set.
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
	[ApiQueryFilterField("HiddenItemSpreadSubcontractMoreThan")]
	public class SpreadResultsHiddenItemSpreadSubcontractMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			// A missing bound means no filtering, not an empty result.
			if (!requestModel.HiddenItemSpreadSubcontractMoreThan.HasValue)
			{
				return toFilter;
			}

			// The comparison is strict: with a bound of 10, an item at 10 is dropped and one at 11
			// is kept. Items with a null map or no Subcontract key are dropped whatever the bound.
			return toFilter.Where(p => p.HiddenItemSpread != null &&
										p.HiddenItemSpread.ContainsKey(ResourceType.Subcontract) &&
										p.HiddenItemSpread[ResourceType.Subcontract] > requestModel.HiddenItemSpreadSubcontractMoreThan.Value);
		}
	}
}
