/*
 * Schedules an escalation calculation when a project's calendars change their working days,
 * escalation is enabled and an active cash flow scenario exists. Unlike ScheduleCalculations, it
 * ignores calendars that were only added or removed and does not require the changed calendar to
 * be the one the active scenario uses.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CalendarsChange
{
    public class ScheduleEscalationEnabledCalculation : EventHandlerBase, IHandle<ProjectCalendarsChanged>
    {
        private readonly IProjectRepository _projectRepository;
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public ScheduleEscalationEnabledCalculation(IUnitOfWork unitOfWork, IProjectRepository projectRepository, ICashFlowScenariosRepository cashFlowScenariosRepository) : base(unitOfWork)
        {
            _projectRepository = projectRepository;
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public void Handle(ProjectCalendarsChanged fact)
        {
            //Workweek days changed
            var changingCalendars = fact.OldCalendars.Where(oc => fact.NewCalendars.Any(nc => nc.Id == oc.Id && nc.WorkingDays != oc.WorkingDays));
            if (changingCalendars.Any())
            {

                var canEscalationBeCalculated = new CanEscalationBeCalculated(fact.ProjectId);
                DomainChecks.Check(canEscalationBeCalculated);

                // Both flags are read from the check after DomainChecks.Check has run it; if
                // either is false nothing is scheduled, and no CashFlow fallback is chosen here.
                if (canEscalationBeCalculated.EscalationIsEnabled && canEscalationBeCalculated.HasActiveCashFlowScenario)
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Escalation);
                }

            }
        }
    }
}
