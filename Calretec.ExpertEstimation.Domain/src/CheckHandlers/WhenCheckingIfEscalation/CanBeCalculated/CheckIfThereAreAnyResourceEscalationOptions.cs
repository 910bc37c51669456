/*
 * Sets HasResourceTypeEscalationOptions on a CanEscalationBeCalculated check. It fetches the
 * project's active cash flow scenario through the query service and tests whether any resource
 * node escalation option carries at least one escalation value.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfEscalation.CanBeCalculated
{
    public class CheckIfThereAreAnyResourceEscalationOptions : CheckHandlerBase, ICarryOutChecks<CanEscalationBeCalculated>
    {
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;

        public CheckIfThereAreAnyResourceEscalationOptions(
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService)
        {
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
        }

        public void Check(CanEscalationBeCalculated check)
        {
            var getActiveCashFlowScenarioRequest = new GetActiveCashFlowScenarioRequest()
            {
                ProjectId = check.ProjectId
            };

            // ActiveCashFlowScenario may come back null, which the assignment below treats as
            // having no options.
            var scenarioDto =
                _cashFlowScenarioQueryDomainService.GetActiveScenario(new RequestBase<GetActiveCashFlowScenarioRequest>(getActiveCashFlowScenarioRequest, null))
                    .ActiveCashFlowScenario;

            // Options with empty value lists do not count; two resource nodes that both have no
            // escalation values give false. The null guard covers only the scenario, not
            // ScenarioOptions or the nested collections.
            check.HasResourceTypeEscalationOptions = scenarioDto != null && scenarioDto.ScenarioOptions.EscalationOptions.ResourceNodeEscalationOptions.Any(r => r.EscalationValues.Any());
        }
    }
}
