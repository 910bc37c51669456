/*
 * Narrows direct cost lines by testing each ItemNumber with HasThePhrase against the requested
 * text; a null request leaves the query as is.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
	[ApiQueryFilterField("ItemNumber")]
	public class DirectCostItemItemNumberApiQueryFilter :
		ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
		{
			if (requestModel.ItemNumber == null)
			{
				return toFilter;
			}
			// Unlike the Id filter, this match goes through the HasThePhrase extension instead of
			// ==.
			return toFilter.Where(p => p.ItemNumber.HasThePhrase(requestModel.ItemNumber));
		}
	}
}
