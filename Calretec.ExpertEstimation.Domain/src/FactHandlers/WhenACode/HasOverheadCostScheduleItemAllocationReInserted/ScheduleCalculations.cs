/*
 * Schedules follow-up calculations on the unit of work when overhead cost schedule item
 * allocations are re-inserted. A code allocation calculation for the fact's code set is scheduled
 * every time. Cash flow calculations are added only when the escalation check matches that code
 * set.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasOverheadCostScheduleItemAllocationReInserted;

public class ScheduleCalculations : EventHandlerBase, IHandle<OverheadCostScheduleItemCodeAllocationsReInserted>
{
    public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(OverheadCostScheduleItemCodeAllocationsReInserted fact)
    {
        var check = new CanEscalationBeCalculated(fact.ProjectId);
        DomainChecks.Check(check);

        // All three conditions must hold. For example, if the active scenario uses code set A and
        // the fact is for code set B, only the CodeAllocation calculation for B is scheduled.
        if (check.EscalationIsEnabled && check.HasActiveCashFlowScenario && check.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, [fact.CodeSetId]);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
        }

        UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, [fact.CodeSetId]);
    }
}
