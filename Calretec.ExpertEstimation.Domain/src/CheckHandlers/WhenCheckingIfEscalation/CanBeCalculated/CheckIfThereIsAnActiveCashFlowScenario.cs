/*
 * Records on a CanEscalationBeCalculated check whether the project has an active cash flow
 * scenario and, if it does, that scenario's id and code set id.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfEscalation.CanBeCalculated
{
    public class CheckIfThereIsAnActiveCashFlowScenario : CheckHandlerBase, ICarryOutChecks<CanEscalationBeCalculated>
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public CheckIfThereIsAnActiveCashFlowScenario(
            ICashFlowScenariosRepository cashFlowScenariosRepository)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public void Check(CanEscalationBeCalculated check)
        {
            var scenarios = _cashFlowScenariosRepository.GetForRead(check.ProjectId, false).Scenarios;

            // If several scenarios are flagged active, the first in repository order is used.
            var scenario = scenarios.FirstOrDefault(s => s.IsActive);

            check.HasActiveCashFlowScenario = scenario != null;

            // With no active scenario the id properties are left as they were rather than cleared.
            if (check.HasActiveCashFlowScenario)
            {
                check.ActiveCashFlowScenarioCodeSetId = scenario.CodeSetId;
                check.CashFlowScenarioId = scenario.Id;
            }
        }
    }
}
