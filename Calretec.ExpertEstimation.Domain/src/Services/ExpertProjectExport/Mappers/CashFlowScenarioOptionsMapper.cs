/*
 * Copies the working days of the scenario's chosen calendar into the seven weekday flags of the
 * export model; without a scenario, the flags are left as they are.
 */
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class CashFlowScenarioOptionsMapper : ICashFlowScenarioOptionsMapper
    {
        public void Map(ExpertProjectExportContext context)
        {
            if (context.Scenario == null)
            {
                return;
            }

            // Single throws when no calendar in the project's cash flow settings has the
            // scenario's CalendarId, and also when more than one does.
            var calendar = context.Project.CashFlowSettings.Calendars.Single(c => c.Id == context.Scenario.ScenarioOptions.CalendarId);

            // HasFlag tests each Weekdays bit of WorkingDays on its own, so any combination of
            // days carries through.
            context.ExportModel.WorkdaysSunday = calendar.WorkingDays.HasFlag(Weekdays.Sunday);
            context.ExportModel.WorkdaysMonday = calendar.WorkingDays.HasFlag(Weekdays.Monday);
            context.ExportModel.WorkdaysTuesday = calendar.WorkingDays.HasFlag(Weekdays.Tuesday);
            context.ExportModel.WorkdaysWednesday = calendar.WorkingDays.HasFlag(Weekdays.Wednesday);
            context.ExportModel.WorkdaysThursday = calendar.WorkingDays.HasFlag(Weekdays.Thursday);
            context.ExportModel.WorkdaysFriday = calendar.WorkingDays.HasFlag(Weekdays.Friday);
            context.ExportModel.WorkdaysSaturday = calendar.WorkingDays.HasFlag(Weekdays.Saturday);
        }
    }
}
