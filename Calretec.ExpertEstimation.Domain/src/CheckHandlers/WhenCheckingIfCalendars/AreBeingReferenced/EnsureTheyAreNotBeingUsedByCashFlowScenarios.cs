/*
 * Adds a failure to a calendar check for each requested calendar id that one of the project's cash
 * flow scenarios uses as its calendar. Each message names the calendar, which is looked up in the
 * project's cash flow settings.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Calendars;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfCalendars.AreBeingReferenced
{
    public class EnsureTheyAreNotBeingUsedByCashFlowScenarios
        : CheckHandlerBase
        , ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IProjectRepository _projectRepository;
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public EnsureTheyAreNotBeingUsedByCashFlowScenarios(
            IProjectRepository projectRepository
            , ICashFlowScenariosRepository cashFlowScenariosRepository
        )
        {
            _projectRepository = projectRepository;
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            // This is a lazy sequence; it is evaluated when Intersect runs below.
            var referencedCalendarIds = _cashFlowScenariosRepository.GetForRead(check.ProjectId).Scenarios.Select(s => s.ScenarioOptions.CalendarId);

            // Intersect yields each shared id once, so a calendar used by two scenarios produces a
            // single failure. Requested ids that no scenario uses produce none.
            foreach (var calendarId in check.CalendarIds.Intersect(referencedCalendarIds))
            {
                // The indexer below has no fallback, so every matched calendar id must appear
                // among the project's calendars.
                var calendarsById = _projectRepository.GetForRead(check.ProjectId).CashFlowSettings.Calendars.ToDictionary(c => c.Id);

                check.Failures.Add($"Cannot delete calendar {calendarsById[calendarId].Name} as it's in use");
            }
        }
    }
}
