using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
	/// <summary>
	/// Narrows direct cost lines to those whose estimated quantity equals the requested one; the
	/// query is returned as is when no quantity is given.
	/// </summary>
	[ApiQueryFilterField("EstimatedQuantity")]
	public class DirectCostItemEstimatedQuantityApiQueryFilter :
		ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
		{
			if (!requestModel.EstimatedQuantity.HasValue)
			{
				return toFilter;
			}
			// Calvetro equality on a lifted nullable comparison, so lines with no estimated quantity
			// never match.
			return toFilter.Where(p => p.EstimatedQuantity == requestModel.EstimatedQuantity);
		}
	}
}
