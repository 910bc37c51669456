/*
 * Tests that each report model factory builds the model its report prints from a report DTO and an
 * options view model. A factory takes a ReportInformationModelFactory for the report header and is
 * given the data; the options model is then passed to its Create or BuildModel method. The options
 * view models are built on fakes and preference stores, then set as the report view would set
 * them: by property setters, ConfigureOptionsModel from a saved configuration, and SetData. The
 * asserts check the derived values: sort order, shares of a total, filtering by options, totals
 * and header fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Enums.Reports.SpreadAllocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencySummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisons;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.RiskAndOpportunities;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadAllocation;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using Xunit;

namespace Calretec.ExpertEstimation.Modules.Reports.Tests
{
    public class ReportModelFactoryTests
    {
        [Fact]
        public void CurrencySummaryModelPutsTheBaseCurrencyFirstWithEachShareOfTheAdjustedTotal()
        {
            // The rate adjustment counts towards a currency's total. USD is 200 + 50 = 250 and AUD
            // is 750 + 0 = 750, so the adjusted total is 1000. AUD is listed second here, so the
            // asserts below also check that the base currency is moved to the front.
            var dto = new CurrencySummaryReportDto
            {
                BaseCurrencyCode = "AUD",
                Currencies = new List<CurrencyReportDto>
                {
                    new CurrencyReportDto { CurrencyCode = "USD", CurrencyName = "US Dollar", TotalBaseValue = 200m, RateAdjustmentTotal = 50m },
                    new CurrencyReportDto { CurrencyCode = "AUD", CurrencyName = "Australian Dollar", TotalBaseValue = 750m, RateAdjustmentTotal = 0m }
                }
            };
            // The lambda given to Fake.Of answers the ProjectName getter with a fixed name and
            // gives null for any other call. The header's ProjectName is checked against that name
            // at the end.
            var project = Fake.Of<ICurrentProjectInformationProvider>(i => i.Method.Name == "get_ProjectName" ? "Harbour Bridge" : null);
            // A fixed clock is passed so that the header date doesn't depend on when the test
            // runs.
            var informationFactory = new ReportInformationModelFactory(() => new DateTimeOffset(2026, 12, 13, 9, 0, 0, TimeSpan.Zero), project, Fake.UserSettings());
            var options = new CurrencySummaryReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.PreferenceStore(), Fake.Of<ISecurityProvider>());

            // Create reads the options but takes the data from the DTO given to the constructor.
            var model = new CurrencySummaryReportModelFactory(informationFactory, dto).Create(options);

            // The base currency comes first; each share is of the total including rate adjustments.
            var currencies = model.Currencies.ToArray();
            Assert.Equal(new[] { "AUD", "USD" }, currencies.Select(c => c.CurrencyCode));
            // 750 / 1000 = 0.75. The share is a fraction, not a percentage out of 100.
            Assert.Equal(0.75m, currencies[0].PercentageOfTotalValue);
            // 200 + 50 = 250. This is the USD total with its rate adjustment included.
            Assert.Equal(250m, currencies[1].TotalBaseValueIncAdjustment);
            // 250 / 1000 = 0.25. The share is taken from the adjusted total, not from 200 / 950.
            Assert.Equal(0.25m, currencies[1].PercentageOfTotalValue);
            Assert.Equal("Harbour Bridge", model.ReportInformation.ProjectName);
        }

        /// <summary>
        /// A project with no direct costs yet (only overheads, or nothing) still gets its summary:
        /// an adjustment's share of a zero total is zero.
        /// </summary>
        [Fact]
        public void ProjectSummaryGivesAZeroShareOfAZeroTotal()
        {
            // The direct total is zero and the project total is 500, so one share has a zero
            // divisor and another has a nonzero one.
            var dto = new ProjectSummaryReportDto
            {
                ProjectEstimatedCosts = new Dtos.ProjectSummary.ProjectEstimatedCostsDto { DirectTotal = 0m },
                ProjectMarginResults = new ProjectSummaryReportMarginResultsDto { ProjectTotal = 500m }
            };

            // The two constructor arguments left null are not used to build a single
            // post-adjustment item.
            var item = new ProjectSummaryReportModelFactory(null, null, dto)
                .CreateProjectSummaryReportPostAdjustmentItemModel(new ProjectSummaryReportPostAdjustmentItemDto { Description = "Rounding", Amount = 50m });

            // The DC share is 0 because the direct total is zero, so no division by zero occurs.
            // The CV share is 50 / 500 = 0.1, taken against the project total.
            Assert.Equal((0m, 0m, 0.1m), (item.PercentageDC, item.PercentageTC, item.PercentageCV));
        }

        [Fact]
        public void SpreadAllocationsModelFillsOnlyTheChosenFocusAndKeepsTheOutOfDateFlag()
        {
            // The second constructor argument is asserted at the end as the header's
            // ProjectTenderNumber.
            var dto = new SpreadAllocationsReportDto(new List<Dtos.Projects.ProjectMessageDto>(), "T-42")
            {
                DirectFocusSpreadAllocationsReport = new DirectFocusSpreadAllocationsReportDto(),
                AllocatedItemFocusSpreadAllocationsReport = new AllocatedItemFocusSpreadAllocationsReportDto
                {
                    Items = new List<AllocatedItemFocusSpreadAllocationItemDto>
                    {
                        new AllocatedItemFocusSpreadAllocationItemDto { LineNumber = 4, TotalAllocatedValue = 90m, Allocations = new List<AllocatedItemFocusSpreadAllocationsChildItemDto> { new AllocatedItemFocusSpreadAllocationsChildItemDto { LineNumber = 1, AllocatedValue = 90m } } },
                        new AllocatedItemFocusSpreadAllocationItemDto { LineNumber = 5, Allocations = new List<AllocatedItemFocusSpreadAllocationsChildItemDto>() }
                    }
                }
            };
            // A live clock is enough here, because no header date is checked.
            var informationFactory = new ReportInformationModelFactory(() => DateTimeOffset.Now, Fake.Of<ICurrentProjectInformationProvider>(), Fake.UserSettings());
            // Choosing the OverheadAndHiddenItems grouping selects the allocated-item focus. The
            // filter then drops any item whose Allocations list is empty.
            var options = new SpreadAllocationsReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.Of<ISecurityProvider>(), Fake.PreferenceStore())
            {
                SelectedGrouping = SpreadAllocationsReportGrouping.OverheadAndHiddenItems,
                OnlyShowItemsWithAllocations = true
            };

            // The true passed to Create is the flag that IsSpreadOutOfDate is asserted to keep.
            var model = new SpreadAllocationsReportModelFactory(informationFactory, new DirectFocusSpreadAllocationsReportModelFactory(), new AllocatedItemFocusSpreadAllocationsReportModelFactory(), dto, "Spread Allocations")
                .Create(options, true);

            // The overhead view is chosen, and the item without allocations is left out of it.
            Assert.True(model.IsSpreadOutOfDate);
            // The allocated-item focus is chosen because of the grouping set above.
            Assert.True(model.AllocatedItemFocus);
            // The DTO does carry a direct-focus report, but only the chosen focus is filled, so
            // the direct items stay null.
            Assert.Null(model.DirectFocusItems);
            // Item 5 has no allocations and is filtered out. Only item 4, with its single
            // allocation of 90, remains.
            var item = Assert.Single(model.AllocatedItemFocusItems);
            Assert.Equal(4, item.LineNumber);
            Assert.Equal(90m, item.TotalAllocatedValue);
            Assert.Equal("T-42", model.ReportInformation.ProjectTenderNumber);
        }

        /// <summary>
        /// Checks that the filter shown on screen, the filter the model holds, and the notification
        /// the checkbox reads all agree after data loads.
        /// </summary>
        [Fact]
        public void SpreadAllocationsOptionsFromAViewShowTheAllocationsFilterTheReportUses()
        {
            // The options start from a fake preference store, so no earlier choice of the filter
            // is loaded.
            var options = new SpreadAllocationsReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.Of<ISecurityProvider>(), Fake.PreferenceStore());
            // Opened from a view under the allocated-item grouping; the stored preference leaves the filter off.
            options.ConfigureOptionsModel(new ReportConfigurationDto { LoadedDirectlyFromView = true, SerializedModel = new SpreadAllocationsDisplayOptionsModel { SelectedGrouping = SpreadAllocationsReportGrouping.OverheadAndHiddenItems }.XmlSerializeObject() });
            // This stays null unless an OnlyShowItemsWithAllocations change is raised. The final
            // Equal therefore also requires that such a notification arrives.
            bool? shown = null;
            // Each notification records the property's value at that moment, so the last one
            // raised is what the checkbox would show.
            options.PropertyChanged += (_, e) => shown = e.PropertyName == nameof(options.OnlyShowItemsWithAllocations) ? options.OnlyShowItemsWithAllocations : shown;

            // As the report loads its data, which carries the filter the checkbox showed.
            options.SetData(new SpreadAllocationsReportDto { OnlyShowItemsWithAllocations = true });

            // The checkbox reads the property at each change it is told of.
            Assert.False(options.ReportOptionsModel.OnlyShowItemsWithAllocations);
            // The options' own property must be raised with the model's value, false. Otherwise
            // the checkbox would show a filter the report doesn't use.
            Assert.Equal(options.ReportOptionsModel.OnlyShowItemsWithAllocations, shown);
        }

        /// <summary>
        /// The saved report number must survive both SetData and the building of the model.
        /// </summary>
        [Fact]
        public void QuotationComparisonsKeepTheReportNumberOfTheSavedConfigurationTheyOpen()
        {
            // The factory gets only the header factory; the DTO and the options are given to
            // BuildModel.
            var informationFactory = new ReportInformationModelFactory(() => DateTimeOffset.Now, Fake.Of<ICurrentProjectInformationProvider>(), Fake.UserSettings());
            // The fake preference store gives no report number of its own to compete with the
            // saved one.
            var options = new QuotationComparisonsReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.Of<ISecurityProvider>(), Fake.PreferenceStore());
            // As the report view model configures its options from a saved report configuration.
            options.ConfigureOptionsModel(new ReportConfigurationDto { SerializedModel = new QuotationComparisonsReportDisplayOptionsModel { ReportNumber = "QC-7" }.XmlSerializeObject() });
            // An empty DTO is enough, because only the header is checked.
            var dto = new QuotationComparisonsReportDto();

            // As the report loads its data.
            options.SetData(dto, true);

            // BuildModel takes the report number from the options, not from the DTO.
            var model = new QuotationComparisonsReportModelFactory(informationFactory).BuildModel(dto, options);
            Assert.Equal("QC-7", model.ReportInformation.ReportNumber);
        }

        /// <summary>
        /// Checks that each line's values pass through unchanged, including one that was left
        /// unset, and that columns are summed across lines.
        /// </summary>
        [Fact]
        public void RiskAndOpportunitiesModelKeepsEachLinesValuesAndTotalsThem()
        {
            // Labour 1000 and -200 sum to 800. The line totals 500 and 100 sum to 600. A negative
            // value is kept in the sum, not dropped.
            var dto = new RiskAndOpportunitiesReportDto
            {
                Items = new List<RiskAndOpportunitiesReportItemDto>
                {
                    new RiskAndOpportunitiesReportItemDto { LineNumber = 1, Comment = "Wet weather", Labour = 1000m, PercentageLikely = 0.5m, Total = 500m },
                    new RiskAndOpportunitiesReportItemDto { LineNumber = 2, Comment = "Early steel", Labour = -200m, Plant = 300m, Total = 100m }
                }
            };
            // No header field is asserted, so a fake project provider is enough.
            var informationFactory = new ReportInformationModelFactory(() => DateTimeOffset.Now, Fake.Of<ICurrentProjectInformationProvider>(), Fake.UserSettings());
            // Default options are used; nothing is filtered or regrouped.
            var options = new RiskAndOpportunitiesReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.Of<ISecurityProvider>(), Fake.PreferenceStore());

            // The third argument is passed as the report's name.
            var model = new RiskAndOpportunitiesReportModelFactory(informationFactory, dto, "Risk and Opportunities").Create(options);

            // The items keep the order of the DTO lines.
            var items = model.Items.ToArray();
            Assert.Equal(new[] { "Wet weather", "Early steel" }, items.Select(i => i.Comment));
            Assert.Equal(0.5m, items[0].PercentageLikely);
            // The second line never sets PercentageLikely. It stays null rather than becoming
            // zero.
            Assert.Null(items[1].PercentageLikely);
            // 1000 + (-200) = 800. Plant, set only on the second line, plays no part in this
            // total.
            Assert.Equal(800m, model.LabourTotal);
            // 500 + 100 = 600. The grand total sums the lines' Total values, not the cost columns.
            Assert.Equal(600m, model.GrandTotal);
        }
    }
}
