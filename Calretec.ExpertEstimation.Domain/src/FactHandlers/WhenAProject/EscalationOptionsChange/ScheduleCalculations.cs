/*
 * When a project's escalation options change, runs an escalation check for that project and reads
 * the outcome from the check object's properties. Calculations are scheduled only if that check
 * passes.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.EscalationOptionsChange
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ProjectEscalationOptionsChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(ProjectEscalationOptionsChanged fact)
        {
            var check = new CanEscalationBeCalculated(fact.ProjectId);
            // The check is run here before any of its properties are read below.
            DomainChecks.Check(check);

            // Both flags must hold. With escalation off, or with no active cash flow scenario,
            // nothing is scheduled.
            if (check.EscalationIsEnabled && check.HasActiveCashFlowScenario)
            {
                // Without a code set id, only the escalation calculation is scheduled. With an id
                // such as A, a cash flow calculation for the one-element array {A} is scheduled
                // first, then the escalation calculation.
                if (check.ActiveCashFlowScenarioCodeSetId.HasValue)
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, Enums.ScheduledCalculationType.CashFlow, new[] { check.ActiveCashFlowScenarioCodeSetId.Value });

                UnitOfWork.ScheduleCalculation(fact.ProjectId, Enums.ScheduledCalculationType.Escalation);
            }   
        }
    }
}
