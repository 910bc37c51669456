/*
 * Answers read-only questions about a project's cash flow scenarios: it returns the active
 * scenario, lists all scenarios, reports whether escalation is on, and exports one scenario's
 * activities to an Excel workbook returned as bytes. Every query first loads the project's
 * scenario aggregate from the repository. The export also loads the project to find the scenario's
 * calendar. It then writes a header row and walks the activity tree depth-first, sharing one row
 * counter across recursive calls so each activity gets its own row with its outline level.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class CashFlowScenarioQueryDomainService : DomainService, ICashFlowScenarioQueryDomainService
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly IProjectRepository _projectRepository;

        public CashFlowScenarioQueryDomainService(ICashFlowScenariosRepository cashFlowScenariosRepository,
            IProjectRepository projectRepository)
            : base()
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _projectRepository = projectRepository;
        }

        public GetActiveCashFlowScenarioResponse GetActiveScenario(RequestBase<GetActiveCashFlowScenarioRequest> request)
        {
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(request.Request.ProjectId);

            // SingleOrDefault throws if more than one scenario is marked active. If the project
            // has no scenario aggregate, the null-conditional yields null and the error response
            // is built.
            var activeScenario = cashFlowScenarios?.Scenarios.SingleOrDefault(s => s.IsActive);

            // A missing active scenario is reported as a response carrying one error message with
            // a fresh Guid, not as an exception.
            return activeScenario == null
                ? new GetActiveCashFlowScenarioResponse
                {
                    ActiveCashFlowScenario = null,
                    ErrorMessages = new List<ResponseMessage>
                    {
                        new ResponseMessage(Guid.NewGuid(), "No active cash flow scenario exists in the project.")
                    }
                }
                : new GetActiveCashFlowScenarioResponse
                {
                    ActiveCashFlowScenario = new CashFlowScenarioDto(activeScenario)
                };
        }

        public GetAllCashFlowScenarioResponse GetAllScenarios(RequestBase<GetAllCashFlowScenariosRequest> request)
        {
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(request.CurrentContext.ProjectId);

            // When the project has no scenario aggregate, an empty list is returned instead of
            // null.
            return new GetAllCashFlowScenarioResponse
            {
                CashFlowScenarios = cashFlowScenarios != null
                    ? cashFlowScenarios.Scenarios.Select(s => new CashFlowScenarioDto(s)).ToList()
                    : new List<CashFlowScenarioDto>()
            };
        }

        public ExportCashFlowActivitiesToExcelResponse ExportActivitiesToExcel(RequestBase<ExportCashFlowActivitiesToExcelRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;

            var project = _projectRepository.GetForRead(projectId);
            
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(projectId);

            // The scenario is picked by the id in the request, and an unknown id throws
            // ExpertEstimationException.
            var scenario = cashFlowScenarios.Scenarios
                .SingleOrDefault(s => s.Id == request.Request.ScenarioId);

            if (scenario == null)
            {
                throw new ExpertEstimationException("Cash flow scenario not found");
            }

            // Single throws unless exactly one project calendar matches the scenario's calendar
            // id; this calendar decides the working-day durations in the export.
            var calendar = project.CashFlowSettings.Calendars.Single(c => c.Id == scenario.ScenarioOptions.CalendarId);

            using (var memoryStream = new MemoryStream())
            {
                using (var package = new ExcelPackage(memoryStream))
                {
                    // The eight header columns match the column indexes that ExportActivities
                    // writes for each activity.
                    var worksheet = package.Workbook.Worksheets.Add("Export");
                    worksheet.Cells[1, 1].Value = "Name";
                    worksheet.Cells[1, 2].Value = "Unique ID";
                    worksheet.Cells[1, 3].Value = "Activity Number";
                    worksheet.Cells[1, 4].Value = "Start Date";
                    worksheet.Cells[1, 5].Value = "Finish Date";
                    worksheet.Cells[1, 6].Value = "Predecessors";
                    worksheet.Cells[1, 7].Value = "Duration";
                    worksheet.Cells[1, 8].Value = "Outline Level";

                    var row = 2; // start exporting from row 2

                    // The row is passed by ref so nested calls move the same counter forward.
                    ExportActivities(worksheet, scenario.Activities, calendar, ref row, 1); // start export 1st level activities

                    package.Save();
                }

                // The bytes are read only after the package block has saved, so the array holds
                // the complete workbook.
                return new ExportCashFlowActivitiesToExcelResponse
                {
                    Data = memoryStream.ToArray()
                };
            }
        }

        /// <summary>
        /// Unlike GetActiveScenario this uses FirstOrDefault, so several active scenarios do not
        /// throw, and a null anywhere in the chain yields false.
        /// </summary>
        public bool IsEscalationEnabled(Guid projectId)
        {
            return _cashFlowScenariosRepository.GetForRead(projectId)?.Scenarios?
                .FirstOrDefault(s => s.IsActive)?.ScenarioOptions?.EscalationOptions?.IsEscalationEnabled ?? false;
        }

        private void ExportActivities(ExcelWorksheet worksheet, IEnumerable<IActivity> activities, ICalendar calendar,
            ref int row, int level)
        {
            // This cache is created anew on every call, so it is shared only by the activities of
            // one level and is passed into each working-day count.
            var checkedDays = new ConcurrentDictionary<DateTime, bool>();

            // Siblings are sorted by ActivityNumber. With recursion, children follow their parent
            // directly: for example, a parent on row 2 at level 1, its two children on rows 3 and
            // 4 at level 2, and the next sibling on row 5.
            var su = activities.OrderBy(i => i.ActivityNumber).ToArray();
            foreach (var activity in su)
            {

                var startDate = activity.GetStartDate();
                var finishDate = activity.GetFinishDate();

                worksheet.Cells[row, 1].Value = activity.Name;
                worksheet.Cells[row, 2].Value = activity.UniqueId;
                worksheet.Cells[row, 3].Value = activity.ActivityNumber;
                // Dates are stored as text in day/month/year form, not as Excel date values.
                worksheet.Cells[row, 4].Value = startDate.ToString("dd/MM/yyyy");
                worksheet.Cells[row, 5].Value = finishDate.ToString("dd/MM/yyyy");
                worksheet.Cells[row, 6].Value = string.Join(", ", activity.Predecessors);
                // Duration is the count of working days from start to finish under the scenario's
                // calendar, using its working weekdays and its non-working days.
                worksheet.Cells[row, 7]
                    .Value = new DateRangeModel(startDate, finishDate).GetTotalWorkingDays(calendar.WorkingDays,
                        calendar.GetNonWorkingDays(), checkedDays);
                worksheet.Cells[row, 8].Value = level;

                // The counter advances before recursing so child rows land right below their
                // parent.
                row++;

                if (activity.Activities.Any())
                {
                    ExportActivities(worksheet, activity.Activities, calendar, ref row, level + 1);
                }
            }
        }
    }
}
