/*
 * Narrows direct cost lines to the one whose Id equals the request's Id, or returns the query
 * unchanged when no Id is given.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
	[ApiQueryFilterField("Id")]
	public class DirectCostItemIdApiQueryFilter :
		ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
		{
			if (!requestModel.Id.HasValue)
			{
				return toFilter;
			}
			// Where only adds the condition to the query, so nothing is fetched here.
			return toFilter.Where(p => p.Id == requestModel.Id);
		}
	}
}
