/*
 * Narrows direct cost lines to those whose Unit passes HasThePhrase with the requested unit text,
 * and skips filtering when no unit is requested.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
	[ApiQueryFilterField("Unit")]
	public class DirectCostItemUnitApiQueryFilter :
		ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
		{
			if (requestModel.Unit == null)
			{
				return toFilter;
			}
			// The result is still a DirectCostScheduleItemDto query, returned as
			// IQueryable<object> through covariance.
			return toFilter.Where(p => p.Unit.HasThePhrase(requestModel.Unit));
		}
	}
}
