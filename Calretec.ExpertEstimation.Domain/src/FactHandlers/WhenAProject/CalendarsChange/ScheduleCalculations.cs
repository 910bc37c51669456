/*
 * Decides whether a change to a project's calendars must trigger a recalculation of the active
 * cash flow scenario, and of which kind. Old and new calendars are compared by Id, the escalation
 * check is run, the project's cash flow scenarios are loaded read-only, and a calculation is
 * scheduled only when the active scenario's calendar is one whose working days changed. The kind
 * is Escalation when the check reports escalation enabled, otherwise CashFlow.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CalendarsChange
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ProjectCalendarsChanged>
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public ScheduleCalculations(IUnitOfWork unitOfWork, ICashFlowScenariosRepository cashFlowScenariosRepository) : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public void Handle(ProjectCalendarsChanged fact)
        {
            //Workweek days changed
            var changingCalendars = fact.OldCalendars.Where(oc => fact.NewCalendars.Any(nc => nc.Id == oc.Id && nc.WorkingDays != oc.WorkingDays));

            //Calendars removed or added
            bool calendarsRemovedOrAdded = fact.OldCalendars.Any(oc => !fact.NewCalendars.Select(nc => nc.Id).Contains(oc.Id))
                                           || fact.NewCalendars.Any(nc => !fact.OldCalendars.Select(oc => oc.Id).Contains(nc.Id));


            // changingCalendars is a deferred query that is evaluated again on each Any. A pure
            // add or remove passes this gate and reaches the check and the scenario load, but
            // schedules nothing unless an Id-matched calendar also changed its working days; for
            // example, old {A,B} and new {A,C} with unchanged A schedules nothing.
            if (changingCalendars.Any() || calendarsRemovedOrAdded)
            {
                var canEscalationBeCalculated = new CanEscalationBeCalculated(fact.ProjectId);
                DomainChecks.Check(canEscalationBeCalculated);
                var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(fact.ProjectId);
                var activeScenario = cashFlowScenarios.GetActiveScenario();
                // Only a changed calendar whose Id equals the active scenario's CalendarId counts;
                // with no active scenario nothing is scheduled.
                if (activeScenario != null && changingCalendars.Any(c => c.Id == activeScenario.ScenarioOptions.CalendarId))
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, canEscalationBeCalculated.EscalationIsEnabled ? ScheduledCalculationType.Escalation : ScheduledCalculationType.CashFlow);
                }
            }
        }
    }
}
