/*
 * Narrows direct cost lines to those whose Formula passes HasThePhrase against the requested text;
 * with no text, the query comes back unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CostScheduleItems.DirectCostItems
{
	[ApiQueryFilterField("Formula")]
	public class DirectCostItemFormulaApiQueryFilter :
		ApiQueryFilter<DirectCostScheduleItemDto, DirectCostsRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<DirectCostScheduleItemDto> toFilter, DirectCostsRequestModel requestModel)
		{
			// Only null skips the filter, so any other string is still passed to HasThePhrase.
			if (requestModel.Formula == null)
			{
				return toFilter;
			}
			return toFilter.Where(p => p.Formula.HasThePhrase(requestModel.Formula));
		}
	}
}
