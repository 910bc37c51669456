/*
 * Returns the calculated cash-flow scenario results for the project of the current call. The
 * project id comes from _currentContext, is converted to a results DTO by the domain service, and
 * is placed in a new response.
 */
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class CashFlowScenarioResultsQueryService : ICashFlowScenarioResultsQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ICashFlowScenarioResultsDtoDomainService _cashFlowScenarioResultsDtoDomainService;

        public CashFlowScenarioResultsQueryService(
            ICurrentContext currentContext,
            ICashFlowScenarioResultsDtoDomainService cashFlowScenarioResultsDtoDomainService)
        {
            _currentContext = currentContext;
            _cashFlowScenarioResultsDtoDomainService = cashFlowScenarioResultsDtoDomainService;
        }
        
        public GetCashFlowScenarioResultsResponse GetCashFlowScenarioResults(GetCashFlowScenarioResultsRequest request)
        {
            // The request argument is never read, so only the context's project id decides which
            // results come back.
            var calculationResultsDto = _cashFlowScenarioResultsDtoDomainService.ToDto(_currentContext.ProjectId);
            return new GetCashFlowScenarioResultsResponse
            {
                CalculatedCashFlowScenarioResultDto = calculationResultsDto
            };
        }
    }
}
