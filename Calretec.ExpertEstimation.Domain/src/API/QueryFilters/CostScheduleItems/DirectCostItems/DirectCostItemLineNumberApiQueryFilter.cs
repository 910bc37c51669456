using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
	/// <summary>
	/// Narrows direct cost lines to an calvetro line number; a missing line number leaves the query
	/// unchanged.
	/// </summary>
	[ApiQueryFilterField("LineNumber")]
	public class DirectCostItemLineNumberApiQueryFilter :
		ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
		{
			if (!requestModel.LineNumber.HasValue)
			{
				return toFilter;
			}
			// Calvetro match only, so no range or partial line numbers are supported here.
			return toFilter.Where(p => p.LineNumber == requestModel.LineNumber);
		}
	}
}
