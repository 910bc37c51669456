/*
 * Schedules follow-up calculations on the unit of work when resource code allocations are updated.
 * A code allocation calculation for the fact's code set is always scheduled. Cash flow work is
 * added only under the escalation condition.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasResourceAllocationsUpdated;

public class ScheduleCalculations : EventHandlerBase, IHandle<ResourceCodeAllocationUpdated>
{
    public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(ResourceCodeAllocationUpdated fact)
    {
        var check = new CanEscalationBeCalculated(fact.ProjectId);
        DomainChecks.Check(check);

        // The CashFlowResourceUsage calculation is scheduled before the project-wide CashFlow
        // calculation. Both are skipped unless the active scenario uses this code set.
        if (check.EscalationIsEnabled && check.HasActiveCashFlowScenario && check.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, [fact.CodeSetId]);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
        }

        UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, [fact.CodeSetId]);
    }
}
