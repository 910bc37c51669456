/*
 * On ProjectMarginsResultsCalculated, looks up the project's active cash flow scenario and picks
 * either the escalated or the plain project total from the margin results. It then passes that
 * total to the project properties service to update the project total.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Domain.Facts.ProjectMargins;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMarginResults.GetCalculated
{
    public class PersistTheProjectTotal: EventHandlerBase,
        IHandle<ProjectMarginsResultsCalculated>,
        IHandleFacts
    {
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;
        
        public PersistTheProjectTotal(
            IUnitOfWork unitOfWork,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService
        ) : base(unitOfWork)
        {
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
        }
        
        public void Handle(ProjectMarginsResultsCalculated fact)
        {
            // The active scenario is fetched fresh for each fact, through a RequestBase wrapping a
            // request that carries only the project id.
            var activeScenario = _cashFlowScenarioQueryDomainService.GetActiveScenario(
                new RequestBase<GetActiveCashFlowScenarioRequest>(new GetActiveCashFlowScenarioRequest()
                {
                    ProjectId = fact.ProjectId
                })).ActiveCashFlowScenario;

            // Each `== true` treats a null anywhere in the chain as false, so a missing scenario,
            // scenario options or escalation options falls back to ProjectTotal. Both flags must
            // be true for the escalated total: enabled true with included false still gives
            // ProjectTotal.
            var projectTotal = activeScenario?.ScenarioOptions?.EscalationOptions?.IsEscalationEnabled == true &&
                               activeScenario?.ScenarioOptions?.EscalationOptions?.IsEscalationIncludedInSellValues == true
                ? fact.MarginResults.ProjectMarginResults.ProjectTotalWithEscalation
                : fact.MarginResults.ProjectMarginResults.ProjectTotal;
            
            _projectPropertiesDomainService.UpdateProjectTotal(fact.ProjectId, projectTotal);
        }
    }
}
