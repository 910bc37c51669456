/*
 * Narrows a cash flow scenario query to the one whose Id equals the request's Id, or leaves it
 * untouched when the request gives no Id.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.CashFlowScenario
{
	[ApiQueryFilterField("Id")]
	public class CashFlowScenarioIdApiQueryFilter :
		ApiQueryFilter<CashFlowScenarioDto, CashFlowScenariosRequestModel>
	{
		protected override IQueryable<object> DoFilter(IQueryable<CashFlowScenarioDto> toFilter, CashFlowScenariosRequestModel requestModel)
		{
			if (!requestModel.Id.HasValue)
			{
				// The typed DTO query can be returned as IQueryable<object> with no Select because
				// IQueryable<T> is covariant.
				return toFilter;
			}
			return toFilter.Where(p => p.Id == requestModel.Id);
		}
	}
}
