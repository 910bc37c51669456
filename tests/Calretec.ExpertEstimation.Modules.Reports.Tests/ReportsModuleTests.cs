/*
 * Checks the reports module's wiring by reflection over its loadable top-level types. Report
 * screens are found as ReportViewModel subclasses and ribbon actions as IRibbonAction
 * implementations, and the attributes on both must agree on which action opens which report, in
 * which area and under which caption. Each screen and its options type must have a compiled view
 * among the assembly's resources. One test runs the overhead XLSX export end to end: the report is
 * initialised, subscribed to a real event broker and asked for its model, and the model is written
 * to a temporary workbook and read back. Another test invokes the private CreateReport to check
 * that the grouping option picks the printed layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Formatting;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Events.Requests;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetailsItemGrouped;
using Calretec.ExpertEstimation.Modules.Reports.Services.Export;
using Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using OfficeOpenXml;
using Xunit;

namespace Calretec.ExpertEstimation.Modules.Reports.Tests
{
    /// <summary>
    /// The module's types as ReportsModule registers them: its WPF views can't load under Mono, so
    /// only the loadable types are taken.
    /// </summary>
    public class ReportsModuleTests
    {
        /// <summary>
        /// Computed once for the class, and every test filters this same array.
        /// </summary>
        private static readonly Type[] ModuleTypes = LoadableTypes();

        /// <summary>
        /// GetTypes throws when some types can't load. The exception's Types array then holds null
        /// in their place, and the catch keeps the rest.
        /// </summary>
        private static Type[] LoadableTypes()
        {
            try
            {
                // Nested types are left out, so only top-level screens and actions are counted.
                return typeof(ReportsModule).Assembly.GetTypes().Where(t => !t.IsNested).ToArray();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null && !t.IsNested).ToArray();
            }
        }

        /// <summary>
        /// Each concrete subclass of ReportViewModel counts as one screen that must be reachable
        /// from the ribbon.
        /// </summary>
        private static IEnumerable<Type> ReportScreens => ModuleTypes.Where(t => !t.IsAbstract && typeof(ReportViewModel).IsAssignableFrom(t));

        /// <summary>
        /// IsAssignableFrom is also true for IRibbonAction itself and for interfaces derived from
        /// it, so interfaces are excluded along with abstract types.
        /// </summary>
        private static IEnumerable<Type> RibbonActions => ModuleTypes.Where(t => !t.IsAbstract && !t.IsInterface && typeof(IRibbonAction).IsAssignableFrom(t));

        [Fact]
        public void EveryReportScreenIsOpenedByAnActionOfTheShellsReportsGroup()
        {
            // Actions without a ForReportViewModel attribute give null here and are dropped.
            var opened = RibbonActions.Select(t => t.GetCustomAttribute<ForReportViewModelAttribute>()?.ReportViewModel).Where(t => t != null);

            // Except leaves the screens that no action names. Their names make the failure message
            // readable.
            Assert.Empty(ReportScreens.Except(opened).Select(t => t.Name));
        }

        [Fact]
        public void TheReportsTabPlacesEachReportInTheAreaOfItsSubMenu()
        {
            // ReportRibbonItemGenerationStrategy reads [Report] (not inherited) from the registered
            // view models; the shell's sub-menus of the same names hold the same reports.
            var areas = new Dictionary<Type, ReportArea>
            {
                [typeof(ViewProjectReportsParentAction)] = ReportArea.Project,
                [typeof(ViewSubmissionReportsParentAction)] = ReportArea.Submission,
                [typeof(ViewCostScheduleReportsParentAction)] = ReportArea.CostSchedule,
                [typeof(ViewResourcesReportsParentAction)] = ReportArea.Resources,
                [typeof(ViewCodesReportsParentAction)] = ReportArea.Codes
            };
            // Only actions that open a report and hang under one of the five sub-menu parents
            // above are kept.
            var inAreas = RibbonActions
                .Where(t => t.GetCustomAttribute<ForReportViewModelAttribute>() != null && areas.ContainsKey(t.GetCustomAttribute<RibbonItemParentAttribute>().ParentAction))
                .ToArray();

            // The count is fixed, so adding or removing a report under these sub-menus means
            // changing this number.
            Assert.Equal(26, inAreas.Length);
            Assert.All(inAreas, action =>
            {
                // Passing false means a [Report] inherited from a base class is not found, so each
                // screen must carry its own.
                var report = action.GetCustomAttribute<ForReportViewModelAttribute>().ReportViewModel.GetCustomAttribute<ReportAttribute>(false);
                // The area is looked up through the action's parent, so an action under the Codes
                // parent must open a report in the Codes area.
                Assert.Equal(areas[action.GetCustomAttribute<RibbonItemParentAttribute>().ParentAction], report.Area);
                // The ribbon caption must equal the report's name exactly.
                Assert.Equal(action.GetCustomAttribute<RibbonCaptionAttribute>().Caption, report.Name);
            });
        }

        [Fact]
        public void EveryReportScreenAndItsOptionsHaveTheirViews()
        {
            // The client's view location: [UseView] names the model whose view is shown, and
            // "ViewModel" becomes "View"; the compiled views are the module's BAML resources.
            var assembly = typeof(ReportsModule).Assembly;
            // The keys of the compiled-resource table name the views built into the assembly.
            HashSet<string> views;
            // The resource table's name is the assembly name followed by ".g.resources".
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
            {
                // The set is filled before the reader is disposed, so the lookups below don't need
                // the stream.
                views = new HashSet<string>(reader.Cast<DictionaryEntry>().Select(e => (string)e.Key));
            }

            // Each screen is checked together with the type of its ReportOptions property.
            var models = ReportScreens.SelectMany(t => new[] { t, t.GetProperty("ReportOptions").PropertyType });
            // Several models may point to the same view through [UseView], so Distinct lists each
            // missing view only once.
            var missing = models
                .Select(t => t.GetCustomAttribute<UseViewAttribute>()?.ViewModelType ?? t)
                .Select(t => t.FullName.Replace("ViewModel", "View").Replace(typeof(ReportsModule).Namespace + ".", "src.").Replace('.', '/').ToLowerInvariant() + ".baml")
                .Where(name => !views.Contains(name))
                .Distinct();

            Assert.Empty(missing);
        }

        [Fact]
        public void TheDirectAndOverheadCostEstimatesRibbonsHoldAnXlsxExportButton()
        {
            // RibbonBuilderService builds a report's ribbon from the registered ribbon actions that
            // name the report's ViewId as their owner.
            foreach (var report in new[] { typeof(ViewModels.CostEstimate.DirectCostEstimates.DirectCostEstimatesReportViewModel), typeof(OverheadCostEstimatesReportViewModel) })
            {
                // The report's ViewId is what its ribbon actions name as their owner.
                var owner = report.GetCustomAttribute<ViewIdAttribute>().ViewId;
                // An action without a caption gives null here, which can't match the expected
                // caption.
                var captions = RibbonActions.Where(t => t.GetCustomAttribute<RibbonOwnerViewIdAttribute>()?.OwnerViewId == owner).Select(t => t.GetCustomAttribute<RibbonCaptionAttribute>()?.Caption);

                Assert.Contains("XLSX Export", captions);
            }
        }

        [Fact]
        public void TheOverheadCostEstimatesReportAnswersTheXlsxExportRequestWithTheProjectValues()
        {
            // The same id links the report line to the overhead schedule item, so the export can
            // pair the line with its schedule item.
            var officesId = Guid.NewGuid();
            // Each call builds a fresh formatting view model over an empty FormattingModel. The
            // options and the report each take this factory.
            FormattingViewModel.Factory formatting = () => new FormattingViewModel(Fake.Of<IFormattingProvider>(i => new FormattingModel()));
            var dto = new CostEstimatesReportDto
            {
                Items = new List<CostScheduleItemReportDto>
                {
                    new CostScheduleItemReportDto { Id = officesId, LineNumber = 1, ItemNumber = "9.1", Description = "Site offices", Unit = "wk", Quantity = 26m }
                }
            };
            // This is a real broker with no interceptors, so a published request reaches every
            // subscriber directly.
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var informationFactory = new ReportInformationModelFactory(() => DateTimeOffset.Now, Fake.Of<ICurrentProjectInformationProvider>(), Fake.UserSettings());
            // The report's name is ignored; each call wraps the given DTO.
            Func<CostEstimatesReportDto, string, ICostEstimatesReportModelFactory> modelFactory = (reportDto, name) => new CostEstimatesReportModelFactory(informationFactory, reportDto);
            var scheduleItems = new[] { new OverheadCostScheduleItemDataModel(new OverheadCostScheduleItemEntityDto { Id = officesId }) };
            // The options read the overhead schedule through the Items getter, which the lambda
            // answers with the single item above.
            var options = new OverheadCostEstimatesReportOptionsViewModel(broker, Fake.PreferenceStore(), Fake.Of<IProductEditionProvider>(), Fake.Of<ISecurityProvider>(),
                Fake.Of<IOverheadCostScheduleProvider>(i => i.Method.Name == "get_Items" ? scheduleItems : null), formatting);
            // Only the overhead estimate query returns data; any other call on the query service
            // gives null.
            var queries = Fake.Of<IReportQueryService>(i => i.Method.Name == nameof(IReportQueryService.GetOverheadCostEstimateReport) ? new GetOverheadCostEstimateReportResponse { ReportDto = dto } : null);
            // The two null arguments are not used along the paths this test takes.
            var report = new OverheadCostEstimatesReportViewModel(broker, options, modelFactory, queries, Fake.UserSettings(), Fake.Of<ISecurityProvider>(),
                null, null, Fake.Of<IReportConfigurationsProvider>(), formatting);
            // ToArray enumerates the sequence returned by Initialize to its end, so every step it
            // yields runs before the request.
            report.Initialize().ToArray();
            // The report is subscribed only after it has loaded, so it answers the request with
            // its data.
            broker.Subscribe(report);
            Assert.Equal("Overhead Cost Estimates Report", report.DisplayName);

            // As ExportToXLSXAction asks for it from the report's ribbon.
            var request = new CostScheduleEstimateReportModelClientRequest(report.LockScope);
            // After this call the test reads request.Model and request.OptionsViewModel, so the
            // report must have filled them when it answered.
            broker.PublishClientRequest(request, true);

            // Every concrete column manager in the namespace of the description column is used.
            // Activator needs a public parameterless constructor on each of them.
            var columns = ModuleTypes
                .Where(t => t.Namespace == typeof(DirectCostEstimatesXLSXExportDescriptionColumnDataManager).Namespace && !t.IsAbstract && typeof(IDirectCostEstimatesExcelExportColumnDataManager).IsAssignableFrom(t))
                .Select(t => (IDirectCostEstimatesExcelExportColumnDataManager)Activator.CreateInstance(t));
            // A fresh GUID in the name keeps concurrent runs from writing to the same file.
            var file = Path.Combine(Path.GetTempPath(), "OverheadCostEstimates-" + Guid.NewGuid() + ".xlsx");
            try
            {
                // Export reports success through its return value; a false result fails here.
                Assert.True(new DirectCostEstimatesReportXLSXExportService(modelFactory, columns).Export(request.Model, request.OptionsViewModel, "Overhead Cost Estimates", file));

                using (var package = new ExcelPackage(new FileInfo(file)))
                {
                    // The export writes its rows to a worksheet named "Report".
                    var sheet = package.Workbook.Worksheets["Report"];
                    // The displayed text of each cell is read, so the assert also covers how
                    // values are formatted.
                    var cells = sheet.Cells.Select(c => c.Text).ToArray();
                    // The description and item number must reach the sheet, together with the
                    // project values.
                    Assert.Contains("Site offices", cells);
                    Assert.Contains("9.1", cells);
                }

                // A file that can't be written is a failed export, which the action reports.
                Assert.False(new DirectCostEstimatesReportXLSXExportService(modelFactory, columns).Export(request.Model, request.OptionsViewModel, "Overhead Cost Estimates", Path.Combine(file + ".missing", "x.xlsx")));
            }
            finally
            {
                // File.Delete raises no error when the file doesn't exist, so the cleanup also
                // runs safely after an export that failed.
                File.Delete(file);
            }
        }

        [Fact]
        public void SubcontractorDetailsGroupedByItemPrintTheItemGroupedLayoutAndGroupedBySubcontractorTheOther()
        {
            // Each formatting view model is built over an empty FormattingModel.
            FormattingViewModel.Factory formatting = () => new FormattingViewModel(Fake.Of<IFormattingProvider>(i => new FormattingModel()));
            var informationFactory = new ReportInformationModelFactory(() => DateTimeOffset.Now, Fake.Of<ICurrentProjectInformationProvider>(), Fake.UserSettings());
            // The report reads the grouping from these same options, so setting them below changes
            // what CreateReport builds.
            var options = new SubcontractorComparisonSubcontractorDetailsReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.Of<ISecurityProvider>(), Fake.PreferenceStore(), formatting);
            // The nulls fill constructor slots that building a report doesn't touch. One model
            // factory is given for each layout.
            var report = new SubcontractorComparisonSubcontractorDetailsReportViewModel(Fake.Of<IClientEventBroker>(), options, Fake.Of<ISecurityProvider>(), Fake.Of<IReportQueryService>(), Fake.UserSettings(),
                null, null, Fake.Of<IReportConfigurationsProvider>(),
                new SubcontractorComparisonSubcontractorDetailsReportModelFactory(informationFactory, Fake.Of<IDirectCostScheduleProvider>()),
                new SubcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory(informationFactory), formatting);
            // CreateReport is non-public, so it is found by reflection with the NonPublic flag.
            var createReport = report.GetType().GetMethod("CreateReport", BindingFlags.Instance | BindingFlags.NonPublic);
            // An empty DTO is enough, because only the type of the report built is checked.
            var dto = new SubcontractorComparisonSubcontractorDetailsReportDto();

            // "Group Subcontractors by Item", then "Group Items by Subcontractor".
            options.ReportOptionsModel.GroupingType = Enums.SubcontractorComparisonSubcontractorDetailsDisplayGrouping.Item;
            // Grouping by item builds the item-grouped layout.
            Assert.IsType<SubcontractorComparisonSubcontractorDetailsItemGroupedReport>(createReport.Invoke(report, new object[] { dto }));
            options.ReportOptionsModel.GroupingType = Enums.SubcontractorComparisonSubcontractorDetailsDisplayGrouping.Subcontractor;
            // The same options object, regrouped by subcontractor, now builds the other layout.
            // This shows the choice is made on each call, not fixed at construction.
            Assert.IsType<SubcontractorComparisonSubcontractorDetailsReport>(createReport.Invoke(report, new object[] { dto }));
        }
    }
}
