/*
 * Exports a two-item direct cost estimates report to a real xlsx file and reads it back with
 * EPPlus. The report items are given out of line order, options are filled from a fake schedule
 * provider, and the export's column managers are found by reflection over the module assembly. The
 * test checks the heading and item rows of the "Report" sheet, then makes the report model fail
 * with two same-named resources and expects Export to return false. The temporary file is deleted
 * even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Services.Export;
using Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;
using Calretec.ExpertEstimation.Security;
using OfficeOpenXml;
using Xunit;

namespace Calretec.ExpertEstimation.Modules.Reports.Tests
{
    public class DirectCostEstimatesXlsxExportTests
    {
        [Fact]
        public void ExportWritesAHeadingRowAndOneRowPerScheduleItem()
        {
            var excavationId = Guid.NewGuid();
            var concreteId = Guid.NewGuid();
            var dto = new CostEstimatesReportDto
            {
                Items = new List<CostScheduleItemReportDto>
                {
                    new CostScheduleItemReportDto { Id = concreteId, LineNumber = 2, ItemNumber = "1.2", Description = "Concrete", Unit = "m3", Quantity = 12m },
                    new CostScheduleItemReportDto { Id = excavationId, LineNumber = 1, ItemNumber = "1.1", Description = "Excavation", Unit = "m3", Quantity = 40m }
                }
            };
            // Schedule items share only their Ids with the report items, in line order.
            var scheduleItems = new[] { excavationId, concreteId }
                .Select(id => new DirectCostScheduleItemDataModel(new DirectCostScheduleItemEntityDto { Id = id }))
                .ToArray();
            // "get_Items" is the compiled getter of the Items property; every other member answers
            // with its default.
            var scheduleProvider = Fake.Of<IDirectCostScheduleProvider>(i => i.Method.Name == "get_Items" ? scheduleItems : null);
            var options = new DirectCostEstimatesReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.PreferenceStore(),
                Fake.Of<IProductEditionProvider>(), Fake.Of<ISecurityProvider>(), scheduleProvider,
                () => new FormattingViewModel(Fake.Of<IFormattingProvider>()));
            options.SetData(dto);

            // The clock is the only real dependency; project information and user settings come
            // from the fakes.
            var informationFactory = new ReportInformationModelFactory(() => DateTimeOffset.Now, Fake.Of<ICurrentProjectInformationProvider>(), Fake.UserSettings());
            // Every column of the export, as the module registers them (the module's WPF types
            // can't load under Mono, so only the column namespace is looked at).
            Type[] moduleTypes;
            try
            {
                moduleTypes = typeof(DirectCostEstimatesReportXLSXExportService).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types holds null for each type that failed to load, so only the loaded ones are
                // kept.
                moduleTypes = e.Types.Where(t => t != null).ToArray();
            }
            // Takes every concrete column manager in the namespace of a known one; each must have
            // a public parameterless constructor for Activator. The query is deferred, so
            // instances are created each time the service enumerates it.
            var columnDataManagers = moduleTypes
                .Where(t => t.Namespace == typeof(DirectCostEstimatesXLSXExportDescriptionColumnDataManager).Namespace)
                .Where(t => !t.IsAbstract && typeof(IDirectCostEstimatesExcelExportColumnDataManager).IsAssignableFrom(t))
                .Select(t => (IDirectCostEstimatesExcelExportColumnDataManager)Activator.CreateInstance(t));
            // The factory ignores the report name and builds the model from the DTO it is handed.
            var exportService = new DirectCostEstimatesReportXLSXExportService((reportDto, name) => new CostEstimatesReportModelFactory(informationFactory, reportDto), columnDataManagers);

            // A unique name keeps parallel or repeated runs from sharing a file.
            var file = Path.Combine(Path.GetTempPath(), "DirectCostEstimates-" + Guid.NewGuid() + ".xlsx");
            try
            {
                Assert.True(exportService.Export(dto, options, "Direct Cost Estimates", file));

                using (var package = new ExcelPackage(new FileInfo(file)))
                {
                    var sheet = package.Workbook.Worksheets["Report"];
                    // Copies the used range into a grid of display text, rows then columns, both
                    // counted from 1.
                    var rows = Enumerable.Range(1, sheet.Dimension.End.Row)
                        .Select(r => Enumerable.Range(1, sheet.Dimension.End.Column).Select(c => sheet.Cells[r, c].Text).ToArray())
                        .ToArray();

                    // The first used row holds the column headings.
                    Assert.Contains("Description", rows[0]);
                    // Items come out in line number order, each on its own row.
                    var itemRows = rows.Where(r => r.Contains("Excavation") || r.Contains("Concrete")).ToArray();
                    // Rows are picked by description, so heading and total rows do not count.
                    Assert.Equal(2, itemRows.Length);
                    Assert.Contains("Excavation", itemRows[0]);
                    Assert.Contains("1.1", itemRows[0]);
                    Assert.Contains("Concrete", itemRows[1]);
                    Assert.Contains("m3", itemRows[1]);
                }

                // A report model that can't be built (two resources of one name) is a failed
                // export, which the action reports.
                dto.Resources.Add(new ResourceForReportDto { ResourceName = "Labour" });
                dto.Resources.Add(new ResourceForReportDto { ResourceName = "Labour" });
                // Export writes to the same path again, but building the model fails first and is
                // reported as false.
                Assert.False(exportService.Export(dto, options, "Direct Cost Estimates", file));
            }
            finally
            {
                // File.Delete does not throw when the file is missing, e.g. after the failed
                // second export.
                File.Delete(file);
            }
        }
    }
}
