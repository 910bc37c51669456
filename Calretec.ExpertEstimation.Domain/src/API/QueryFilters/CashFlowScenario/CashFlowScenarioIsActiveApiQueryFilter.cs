/*
 * Narrows a cash flow scenario query to scenarios whose IsActive equals the requested value, and
 * leaves it whole when IsActive is absent.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CashFlowScenario
{
	[ApiQueryFilterField("IsActive")]
	public class CashFlowScenarioIsActiveApiQueryFilter :
		ApiQueryFilter<CashFlowScenarioDto, CashFlowScenariosRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<CashFlowScenarioDto> toFilter, CashFlowScenariosRequestModel requestModel)
		{
			if (!requestModel.IsActive.HasValue)
			{
				return toFilter;
			}
			// A requested false keeps only inactive scenarios; only an absent value skips the
			// filter.
			return toFilter.Where(p => p.IsActive == requestModel.IsActive);
		}
	}
}
