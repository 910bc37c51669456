/*
 * Keeps the finish dates of cash flow scenario activities in line with calendar changes. This
 * covers both a single scenario switching to another calendar and edits to the project's
 * calendars. Scenarios that use the ScheduledActivities calculation method are skipped on both
 * paths. For the other scenarios, each activity is scanned day by day to count the days whose
 * working status differs between the old and new calendar. Its finish date is then moved by that
 * many working days under the new calendar. A scenario switch also sends clients the new calendar,
 * even when no durations are adjusted.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.ChangesCalendar;

public class AdjustActivityDurations : EventHandlerBase, IHandle<CashFlowScenarioCalendarChanged>, IHandle<ProjectCalendarsChanged>
{
    private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
    private readonly IProjectRepository _projectRepository;

    public AdjustActivityDurations(IUnitOfWork unitOfWork, ICashFlowScenariosRepository cashFlowScenariosRepository, IProjectRepository projectRepository) : base(unitOfWork)
    {
        _cashFlowScenariosRepository = cashFlowScenariosRepository;
        _projectRepository = projectRepository;
    }

    /// <summary>
    /// Handles the fact that a <see cref="CashFlowScenario"/> calendar has changed.
    /// </summary>
    /// <param name="fact">The fact containing information about the calendar change.</param>
    public void Handle(CashFlowScenarioCalendarChanged fact)
    {
        var project = _projectRepository.GetForRead(fact.ProjectId);
        SendMessageToClients(fact, project);

        if (fact.Scenario.CalculationMethod == CashFlowCalculationMethod.ScheduledActivities)
        {
            // Activity Scenarios don't need the scenario to be updated, the calendar removes weekends already
            return;
        }

        AdjustDurations(fact, project);
    }

    public void Handle(ProjectCalendarsChanged fact)
    {
        // Scenarios are loaded for write through the unit of work because their activities' finish
        // dates are set below.
        var scenarios = _cashFlowScenariosRepository.GetForWrite(fact.ProjectId, UnitOfWork).Scenarios;
        foreach (var scenario in scenarios)
        {
            if (scenario.CalculationMethod == CashFlowCalculationMethod.ScheduledActivities)
            {
                continue;
            }

            // Single throws unless each calendar list holds exactly one calendar with the
            // scenario's calendar id.
            var currentCalendar = fact.OldCalendars.Single(c => c.Id == scenario.ScenarioOptions.CalendarId);
            var newCalendar = fact.NewCalendars.Single(c => c.Id == scenario.ScenarioOptions.CalendarId);

            // A change in working days is enough on its own. Otherwise the two sets of non-working
            // days are compared. A scenario whose calendar changed in neither way keeps its dates.
            if(currentCalendar.WorkingDays != newCalendar.WorkingDays)
            {
                AdjustScenarioActivities(fact.ProjectId, scenario, currentCalendar, newCalendar);
            }
            else
            {
                var currentNonWorking = currentCalendar.GetNonWorkingDays();
                var newNonWorking = newCalendar.GetNonWorkingDays();

                if(!currentNonWorking.SetEquals(newNonWorking))
                {
                    AdjustScenarioActivities(fact.ProjectId, scenario, currentCalendar, newCalendar);
                }
            }
        }
    }

    private void AdjustDurations(CashFlowScenarioCalendarChanged fact, ExpertEstimation.Domain.Entities.ProjectAggregate.Project project)
    {
        // The old calendar is found by the id carried in the fact and the new one by the
        // scenario's current option. Single throws if either id is not present exactly once.
        var currentCalendar = project.CashFlowSettings.Calendars.Single(c => c.Id == fact.OldCalenadarId);
        var newCalendar = project.CashFlowSettings.Calendars.Single(c => c.Id == fact.Scenario.ScenarioOptions.CalendarId);

        var scenario = _cashFlowScenariosRepository.GetForWrite(fact.ProjectId, UnitOfWork).Scenarios.Single(s => s.Id == fact.Scenario.Id);

        AdjustScenarioActivities(fact.ProjectId, scenario, currentCalendar, newCalendar);
    }

    private static void AdjustScenarioActivities(
        Guid projectId,
        CashFlowScenario scenario,
        ICalendar currentCalendar,
        ICalendar newCalendar)
    {
        var currentNonWorking = currentCalendar.GetNonWorkingDays();
        var newNonWorking = newCalendar.GetNonWorkingDays();

        foreach (var activity in scenario.Flatten())
        {
            var difference = 0;

            // Walks each day from StartDate up to, but not including, FinishDate. For each day the
            // inner loop goes through every Weekdays value, and only a value equal to that day's
            // own weekday sets occurances to 1 and changes difference.
            for (var i = activity.StartDate; i < activity.FinishDate; i = i.AddDays(1))
            {
                foreach (Weekdays weekday in Enum.GetValues(typeof(Weekdays)))
                {
                    var occurances = 0;
                    if (i.DayOfWeek.ToWeekday() == weekday)
                    {
                        occurances++;
                    }

                    var currentIsWorkingDay = i.IsWorkingDay(currentCalendar.WorkingDays, currentNonWorking);
                    var newIsWorkingDay = i.IsWorkingDay(newCalendar.WorkingDays, newNonWorking);

                    // A day that was working and is now non-working adds to difference, and the
                    // reverse subtracts from it. For example, a new holiday inside the span gives
                    // a difference of 1, so the finish must move one working day later.
                    if (currentIsWorkingDay)
                    {
                        // only became non-working if it was originally working
                        if (!newIsWorkingDay)
                        {
                            difference += occurances;
                        }
                    }
                    else
                    {
                        // only became working if not working
                        if (newIsWorkingDay)
                        {
                            difference -= occurances;
                        }
                    }
                }
            }

            // The search starts one tick before FinishDate, inside the last day of the activity.
            // It then steps a whole day at a time in the direction given by the sign of
            // difference.
            var newEndDate = activity.FinishDate.AddTicks(-1);
            var directionMod = difference >= 0 ? 1 : -1;
            // A step counts only if the day it lands on is working under the new calendar. For
            // example, with a difference of 1 and a weekend following, the loop keeps stepping
            // until it reaches the first working day.
            while (difference != 0)
            {
                if (directionMod < 0)
                {
                    // If reducing, don't start before the start date.
                    if (newEndDate.Subtract(activity.StartDate).TotalDays < 1)
                    {
                        break;
                    }
                }
                newEndDate = newEndDate.AddDays(directionMod);
                if (newEndDate.IsWorkingDay(newCalendar.WorkingDays, newNonWorking))
                {
                    difference -= directionMod;
                }
            }

            activity.SetFinishDate(projectId, scenario.Id, newEndDate);
        }
    }

    /// <summary>
    /// Uses SendMessage rather than QueueMessage. It sends the calendar the scenario now points to,
    /// looked up in the project's cash flow calendars and wrapped in a CalendarDto.
    /// </summary>
    private void SendMessageToClients(CashFlowScenarioCalendarChanged fact, ExpertEstimation.Domain.Entities.ProjectAggregate.Project project)
    {
        var cashFlowCalendar =
            project.CashFlowSettings.Calendars.Single(c =>
                c.Id == fact.Scenario.ScenarioOptions.CalendarId);

        var message = new CashFlowScenarioCalendarChangedMessage(fact.ProjectId, 
            fact.Scenario.Id, 
            new CalendarDto(cashFlowCalendar));

        UnitOfWork.SendMessage(message);
    }
}
