/*
 * Handles a CodesRemoved fact by scheduling recalculations on the unit of work. A code allocation
 * calculation is scheduled for the changed code set every time. Cash-flow calculations are
 * scheduled only when the escalation check allows them for that code set.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsRemoved
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<CodesRemoved>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodesRemoved fact)
        {
            var canEscalationBeCalculated = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(canEscalationBeCalculated);

            // All three must hold: escalation is enabled, there is an active cash-flow scenario,
            // and that scenario uses the code set that lost codes.
            if (canEscalationBeCalculated.EscalationIsEnabled
                && canEscalationBeCalculated.HasActiveCashFlowScenario 
                && canEscalationBeCalculated.ActiveCashFlowScenarioCodeSetId == fact.CodeSet.Id)
            {
                // Resource usage is queued for this one code set, and the cash-flow calculation
                // after it.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSet.Id });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }
            // This runs whatever the escalation check returns.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSet.Id });
        }
    }
}
