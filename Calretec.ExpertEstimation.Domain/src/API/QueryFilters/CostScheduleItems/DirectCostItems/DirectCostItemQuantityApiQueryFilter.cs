using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
	/// <summary>
	/// Narrows direct cost lines to an calvetro quantity, kept apart from the estimated quantity
	/// filter.
	/// </summary>
	[ApiQueryFilterField("Quantity")]
	public class DirectCostItemQuantityApiQueryFilter :
		ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
		{
			if (!requestModel.Quantity.HasValue)
			{
				return toFilter;
			}
			// Calvetro equality, so a quantity of zero matches only lines whose quantity is zero.
			return toFilter.Where(p => p.Quantity == requestModel.Quantity);
		}
	}
}
