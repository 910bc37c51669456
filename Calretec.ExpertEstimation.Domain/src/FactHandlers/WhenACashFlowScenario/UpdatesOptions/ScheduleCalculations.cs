/*
 * Schedules recalculation after a cash flow scenario's options change, but only when the changed
 * scenario is active and an escalation check reports an active cash flow scenario for the project.
 * Escalation is scheduled first. Resource usage follows for the active scenario's code set, when
 * one is set. Cash flow, code flow and cash flow again come last.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.UpdatesOptions
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<CashFlowScenarioOptionsChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(CashFlowScenarioOptionsChanged fact)
        {
            if (!fact.Scenario.IsActive) return;
            var checkCanEscalationBeCalculated = new CanEscalationBeCalculated(fact.ProjectId);
            // Running the check fills the result properties that are read on the next lines.
            DomainChecks.Check(checkCanEscalationBeCalculated);
            if (!checkCanEscalationBeCalculated.HasActiveCashFlowScenario) return;
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Escalation);
            if (checkCanEscalationBeCalculated.ActiveCashFlowScenarioCodeSetId.HasValue)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { checkCanEscalationBeCalculated.ActiveCashFlowScenarioCodeSetId.Value });
            }
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeFlow);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
        }
    }
}
