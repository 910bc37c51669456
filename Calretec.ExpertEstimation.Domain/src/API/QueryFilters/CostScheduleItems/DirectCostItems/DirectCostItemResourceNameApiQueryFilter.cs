/*
 * Narrows direct cost lines to those whose ResourceName passes HasThePhrase with the requested
 * name; with no name, the query is returned unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
	[ApiQueryFilterField("ResourceName")]
	public class DirectCostItemResourceNameApiQueryFilter :
		ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
		{
			if (requestModel.ResourceName == null)
			{
				return toFilter;
			}
			// The HasThePhrase call becomes part of the expression handed to the query provider.
			return toFilter.Where(p => p.ResourceName.HasThePhrase(requestModel.ResourceName));
		}
	}
}
