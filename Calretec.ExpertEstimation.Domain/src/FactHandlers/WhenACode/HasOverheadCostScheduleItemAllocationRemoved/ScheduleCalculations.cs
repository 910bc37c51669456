/*
 * Schedules follow-up calculations on the unit of work when overhead cost schedule item
 * allocations are removed. A code allocation calculation for the fact's code set is always
 * scheduled. Cash flow work is added only when the escalation check matches that code set.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasOverheadCostScheduleItemAllocationRemoved;

public class ScheduleCalculations : EventHandlerBase, IHandle<OverheadCostScheduleItemCodeAllocationsRemoved>
{
    public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(OverheadCostScheduleItemCodeAllocationsRemoved fact)
    {
        var check = new CanEscalationBeCalculated(fact.ProjectId);
        DomainChecks.Check(check);

        // The resource usage calculation is limited to this code set, while the CashFlow
        // calculation is scheduled for the whole project, with no code set list.
        if (check.EscalationIsEnabled && check.HasActiveCashFlowScenario && check.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, [fact.CodeSetId]);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
        }

        UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, [fact.CodeSetId]);
    }
}
