/*
 * Narrows spread result items to those whose hidden item spread holds a Subcontract entry exactly
 * equal to the requested value, and leaves the query untouched when no value was requested.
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
	/// <summary>
	/// The field name on the attribute is the same name as the request property this filter reads.
	/// </summary>
	[ApiQueryFilterField("HiddenItemSpreadSubcontract")]
	public class SpreadResultsHiddenItemSpreadSubcontractApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
		{
			if (!requestModel.HiddenItemSpreadSubcontract.HasValue)
			{
				return toFilter;
			}

			// Checking for the key before indexing keeps items without a Subcontract entry from
			// being looked up at all, so a requested value of 0 does not match items that lack the
			// entry or have a null map.
			return toFilter.Where(p => p.HiddenItemSpread != null &&
										p.HiddenItemSpread.ContainsKey(ResourceType.Subcontract) &&
										p.HiddenItemSpread[ResourceType.Subcontract] == requestModel.HiddenItemSpreadSubcontract.Value);
		}
	}
}
