/*
 * Tests the item, resource and currency filters and select-all ticks of several report option view
 * models. For the direct cost and resources filters, Grid reads the filter view's XAML, builds a
 * GridControl and sets each bound property from the filter view model through Set, which also runs
 * the change callback. Column then reads back the visible rows by field name. Other tests drive
 * the option view models directly: remembered selections, currency select-all and the rule that an
 * all-unticked comparison list is ticked again on reload. The interface dependencies all come from
 * Fake proxies, with a schedule provider, broker or preference store answering only the calls each
 * test needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Currency;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadResults;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencyAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadResults;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisons;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using DevExpress.Xpf.Grid;
using Xunit;

namespace Calretec.ExpertEstimation.Modules.Reports.Tests
{
    /// <summary>
    /// The report options' item and resource filters and select-all ticks, through the filter view's
    /// grid as its XAML binds it to the filter's view model.
    /// </summary>
    public class OptionsFiltersTests
    {
        /// <summary>
        /// The grid of the view model's view (a DevExpress stand-in grid), bound as its XAML binds it:
        /// each {Binding} attribute of the grid (its rows, the list of the rows its filter leaves)
        /// takes the view model's value. Also the field name of each named column.
        /// </summary>
        private static (GridControl Grid, Dictionary<string, string> Fields) Grid(object viewModel)
        {
            // Takes the first element, in document order, whose local name ends in GridControl,
            // from the view file that OptionsViewNamesTests.ViewFile gives for the view model
            // type.
            var element = XDocument.Load(OptionsViewNamesTests.ViewFile(viewModel.GetType())).Root.Descendants().First(e => e.Name.LocalName.EndsWith("GridControl"));
            var grid = new GridControl();
            foreach (var attribute in element.Attributes().Where(a => a.Value.StartsWith("{Binding ")))
            {
                // A plain name such as ItemsSource is a GridControl property; a dotted name is an
                // attached property, whose owner type is found in the module assembly from the
                // attribute's clr-namespace plus the part before the dot.
                var name = attribute.Name.LocalName.Split('.');
                var owner = name.Length == 1 ? typeof(GridControl) : typeof(ReportsModule).Assembly.GetType(attribute.Name.NamespaceName.Replace("clr-namespace:", "") + "." + name[0]);
                // Dependency properties are read from their public static "<Name>Property" fields;
                // FlattenHierarchy also finds fields declared on base classes.
                var property = (DependencyProperty)owner.GetField(name.Last() + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
                // Substring(9) drops "{Binding " and TrimEnd the closing brace, so "{Binding
                // Items}" reads the view model's Items property; the binding must be a plain
                // property name of the view model.
                Set(grid, property, viewModel.GetType().GetProperty(attribute.Value.Substring(9).TrimEnd('}')).GetValue(viewModel));
            }

            XNamespace xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
            // Maps each x:Name'd column to its FieldName; column names must be unique for
            // ToDictionary, and a column without FieldName maps to null.
            var fields = element.Descendants().Where(c => c.Name.LocalName == "GridColumn" && c.Attribute(xaml + "Name") != null)
                .ToDictionary(c => (string)c.Attribute(xaml + "Name"), c => (string)c.Attribute("FieldName"));
            return (grid, fields);
        }

        /// <summary>
        /// Sets the property as WPF does: the value, then the property's change callback, which
        /// Mono's WindowsBase doesn't run.
        /// </summary>
        private static void Set(DependencyObject element, DependencyProperty property, object value)
        {
            // The old value is read before SetValue so the change arguments carry both values.
            var old = element.GetValue(property);
            element.SetValue(property, value);
            // Only the default metadata's callback runs; per-type overridden metadata is not
            // looked at.
            property.DefaultMetadata.PropertyChangedCallback?.Invoke(element, new DependencyPropertyChangedEventArgs(property, old, value));
        }

        /// <summary>
        /// Reads each visible row by handle 0 to VisibleRowCount-1, following a dotted field name
        /// one property at a time, e.g. "Item.Description" reads row.Item.Description.
        /// </summary>
        private static object[] Column(GridControl grid, string fieldName) =>
            Enumerable.Range(0, grid.VisibleRowCount).Select(handle => fieldName.Split('.').Aggregate(grid.GetRow(handle), (row, name) => row.GetType().GetProperty(name).GetValue(row))).ToArray();

        [Fact]
        public void TheDirectCostEstimatesItemFilterListsTheScheduleAndSelectAllTicksTheLinesTheGridFilterLeaves()
        {
            // Line numbers 1, 2 and 3 come from each description's index.
            var lines = new[] { "Excavation", "Concrete", "Formwork" }
                .Select((description, i) => new DirectCostScheduleItemDataModel(new DirectCostScheduleItemEntityDto { Id = Guid.NewGuid(), LineNumber = i + 1, Description = description }))
                .ToArray();
            var options = new DirectCostEstimatesReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.PreferenceStore(), Fake.Of<IProductEditionProvider>(), Fake.Of<ISecurityProvider>(),
                Fake.Of<IDirectCostScheduleProvider>(i => i.Method.Name == "get_Items" ? lines : null), () => new FormattingViewModel(Fake.Of<IFormattingProvider>()));
            var filter = options.ItemsFilter;
            // The grid is bound before SetData, so it sees the items the data load adds.
            var (grid, fields) = Grid(filter);

            // As the report loads its data.
            options.SetData(new CostEstimatesReportDto { Items = lines.Select(l => new CostScheduleItemReportDto { Id = l.Id, LineNumber = l.LineNumber }).ToList() });

            // Field names come from the XAML columns, so a renamed binding path fails here.
            Assert.Equal(new object[] { 1, 2, 3 }, Column(grid, fields["ColumnLineNumber"]));
            Assert.Equal(new object[] { "Excavation", "Concrete", "Formwork" }, Column(grid, fields["ColumnDescription"]));
            filter.AreAllSelected = false;
            Assert.DoesNotContain(filter.Items, i => i.IsSelected);
            filter.AreAllSelected = true;
            Assert.All(filter.Items, i => Assert.True(i.IsSelected));

            filter.AreAllSelected = false;
            Set(grid, DataControlBase.FilterStringProperty, "[LineNumber] = 2");
            Assert.Equal("Concrete", Assert.Single(filter.FilteredItems).Description);
            filter.AreAllSelected = true;
            Assert.Equal(new[] { 2 }, filter.Items.Where(i => i.IsSelected).Select(i => i.LineNumber));
        }

        [Fact]
        public void SpreadResultsReportsTheRememberedItemsWhenItsDataComesBeforeItsFilterGrid()
        {
            var lines = new[] { "Excavation", "Concrete", "Formwork" }
                .Select((description, i) => new DirectCostScheduleItemDataModel(new DirectCostScheduleItemEntityDto { Id = Guid.NewGuid(), LineNumber = i + 1, Description = description }))
                .ToArray();
            var options = new SpreadResultsReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.PreferenceStore(), Fake.Of<IProductEditionProvider>(), Fake.Of<ISecurityProvider>(),
                Fake.Of<IDirectCostScheduleProvider>(i => i.Method.Name == "get_Items" ? lines : null), () => new FormattingViewModel(Fake.Of<IFormattingProvider>()));
            // As the report view model configures its options from a remembered configuration: lines 1 and 3.
            options.ConfigureOptionsModel(new ReportConfigurationDto { LoadedDirectlyFromView = true, SerializedModel = new SpreadResultsDisplayOptionsModel { SelectedItemIds = new[] { lines[0].Id, lines[2].Id } }.XmlSerializeObject() });
            var dto = new SpreadResultsReportDto { Items = lines.Select(l => new SpreadResultReportItemDto { Id = l.Id, LineNumber = l.LineNumber }).ToList() };

            // As the report loads its data, with no filter view shown yet.
            options.SetData(dto);

            var informationFactory = new ReportInformationModelFactory(() => DateTimeOffset.Now, Fake.Of<ICurrentProjectInformationProvider>(), Fake.UserSettings());
            var report = new SpreadResultsReportModelFactory(informationFactory, dto).Create(options, false);
            Assert.Equal(new[] { 1, 3 }, report.Items.Select(i => i.LineNumber));
        }

        [Fact]
        public void TheResourcesReportFilterListsTheLoadedResources()
        {
            var projectId = Guid.NewGuid();
            var labour = new FolderModel(Guid.NewGuid(), Guid.Empty, "Labour", projectId, projectId, true);
            var resources = new[] { "CARPENTER", "FOREMAN" }.Select(name => new ResourceModel { Id = Guid.NewGuid(), Name = name, FolderId = labour.Id, ProjectId = projectId }).ToArray();
            // Answers a GetResourcesRequest by filling its resources and folders in place; every
            // other broker call returns null.
            var broker = Fake.Of<IClientEventBroker>(i =>
            {
                if (i.Arguments.FirstOrDefault() is GetResourcesRequest request)
                {
                    request.Resources = resources;
                    request.Folders = new[] { labour };
                }

                return null;
            });
            var options = new ResourcesReportOptionsViewModel(broker, Fake.PreferenceStore(), Fake.Of<ISecurityProvider>(), () => new FormattingViewModel(Fake.Of<IFormattingProvider>()));
            var (grid, fields) = Grid(options.ItemsFilter);

            // The DTO is empty; the listed resources come from the broker request above.
            options.SetData(new ProjectResourcesReportDto());

            Assert.Equal(new object[] { "CARPENTER", "FOREMAN" }, Column(grid, fields["ColumnResourceName"]));
            Assert.Equal(2, options.ItemsFilter.FilteredItems.Count);
            options.ItemsFilter.AreAllSelected = false;
            // With nothing ticked, the summary is this fixed text.
            Assert.Equal("No Resources selected", options.ItemsFilter.GetSelectedItemSummaries());
        }

        [Fact]
        public void CurrencyAnalysisSelectAllTicksAndClearsEveryCurrency()
        {
            var options = new CurrencyAnalysisReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.Of<ISecurityProvider>(), Fake.PreferenceStore());
            options.SetData(new CurrencyAnalysisReportDto { BaseCurrencyCode = "GBP", CurrencyCodes = { "GBP", "EUR", "USD" } });

            options.AreAllCurrenciesSelected = true;
            Assert.Equal(new[] { "GBP", "EUR", "USD" }, options.SelectedCurrencyCodes);

            options.AreAllCurrenciesSelected = false;
            // Clearing select-all leaves the base currency ticked.
            Assert.Equal(new[] { "GBP" }, options.SelectedCurrencyCodes);

            // Ticking each currency ticks the select-all box.
            options.Currencies.Where(c => c.IsEnabled).ToList().ForEach(c => c.IsSelected = true);
            Assert.True(options.AreAllCurrenciesSelected);
        }

        [Fact]
        public void SubcontractorComparisonsStartWithEveryComparisonTickedAndTickThemAllAgainWhenNoneAre()
        {
            var options = new SubcontractorComparisonsReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.Of<ISecurityProvider>(), Fake.PreferenceStore(), () => new FormattingViewModel(Fake.Of<IFormattingProvider>()));
            var dto = new SubcontractorComparisonsReportDto
            {
                SubcontractorComparisonItems = new[] { "Roofing", "Glazing" }.Select(name => new SubcontractorComparisonsReportItemDto { Id = Guid.NewGuid(), Name = name }).ToList()
            };

            // As the report first loads its data.
            options.SetData(dto);
            // The first load ticks both comparisons.
            Assert.Equal(2, options.ItemsFilter.Items.Count(i => i.IsSelected));

            // Every comparison unticked, then the report reloads.
            options.ItemsFilter.Items.ForEach(i => i.IsSelected = false);
            options.SetData(dto);
            // A reload with every comparison unticked ticks them all again.
            Assert.Equal(2, options.ItemsFilter.Items.Count(i => i.IsSelected));
        }
    }
}
