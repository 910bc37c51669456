using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencySummary;
using Calretec.ExpertEstimation.Security;
using Xunit;

namespace Calretec.ExpertEstimation.Modules.Reports.Tests
{
    public class ReportModelFactoryTests
    {
        [Fact]
        public void CurrencySummaryModelPutsTheBaseCurrencyFirstWithEachShareOfTheAdjustedTotal()
        {
            var dto = new CurrencySummaryReportDto
            {
                BaseCurrencyCode = "AUD",
                Currencies = new List<CurrencyReportDto>
                {
                    new CurrencyReportDto { CurrencyCode = "USD", CurrencyName = "US Dollar", TotalBaseValue = 200m, RateAdjustmentTotal = 50m },
                    new CurrencyReportDto { CurrencyCode = "AUD", CurrencyName = "Australian Dollar", TotalBaseValue = 750m, RateAdjustmentTotal = 0m }
                }
            };
            var project = Fake.Of<ICurrentProjectInformationProvider>(i => i.Method.Name == "get_ProjectName" ? "Harbour Bridge" : null);
            var informationFactory = new ReportInformationModelFactory(() => new DateTimeOffset(2026, 12, 13, 9, 0, 0, TimeSpan.Zero), project, Fake.UserSettings());
            var options = new CurrencySummaryReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.PreferenceStore(), Fake.Of<ISecurityProvider>());

            var model = new CurrencySummaryReportModelFactory(informationFactory, dto).Create(options);

            // The base currency comes first; each share is of the total including rate adjustments.
            var currencies = model.Currencies.ToArray();
            Assert.Equal(new[] { "AUD", "USD" }, currencies.Select(c => c.CurrencyCode));
            Assert.Equal(0.75m, currencies[0].PercentageOfTotalValue);
            Assert.Equal(250m, currencies[1].TotalBaseValueIncAdjustment);
            Assert.Equal(0.25m, currencies[1].PercentageOfTotalValue);
            Assert.Equal("Harbour Bridge", model.ReportInformation.ProjectName);
        }
    }
}
