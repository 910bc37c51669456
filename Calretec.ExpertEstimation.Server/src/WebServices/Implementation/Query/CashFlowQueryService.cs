/*
 * Answers cash-flow scenario queries by wrapping each request with _currentContext in a
 * RequestBase and forwarding it to the scenario query domain service. Only GetActiveScenario
 * overwrites the request's ProjectId with the context's project first. The other two methods
 * forward the request as received.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class CashFlowQueryService : ICashFlowQueryService
    {
        private readonly ICashFlowScenarioQueryDomainService _scenarioQueryService;
        private readonly ICurrentContext _currentContext;

        public CashFlowQueryService(ICashFlowScenarioQueryDomainService scenarioQueryService, ICurrentContext currentContext)
        {
            _scenarioQueryService = scenarioQueryService;
            _currentContext = currentContext;
        }

        public GetActiveCashFlowScenarioResponse GetActiveScenario(GetActiveCashFlowScenarioRequest request)
        {
            // Whatever project id the client sent, the active scenario is looked up for the
            // context's project.
            request.ProjectId = _currentContext.ProjectId;

            return _scenarioQueryService.GetActiveScenario(new RequestBase<GetActiveCashFlowScenarioRequest>(request, _currentContext));
        }

        public GetAllCashFlowScenarioResponse GetAllScenarios(GetAllCashFlowScenariosRequest request)
        {
            // There is no ProjectId overwrite here; any project scoping is left to the domain
            // service through the wrapped context.
            return _scenarioQueryService.GetAllScenarios(new RequestBase<GetAllCashFlowScenariosRequest>(request, _currentContext));
        }

        public ExportCashFlowActivitiesToExcelResponse ExportActivitiesToExcel(ExportCashFlowActivitiesToExcelRequest request)
        {
            // The export is forwarded unchanged, and the domain service's response is returned
            // directly.
            return _scenarioQueryService.ExportActivitiesToExcel(new RequestBase<ExportCashFlowActivitiesToExcelRequest>(request, _currentContext));
        }
    }
}
