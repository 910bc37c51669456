/*
 * Builds the currency summary report from the DTO supplied at construction, so each call to Create
 * reads the same data and only the options vary. The base currency row comes first and the others
 * follow sorted by name. Each row gets its share of the project total, measured in base currency
 * including rate adjustments.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

using System;
using System.Linq;
using Dtos.Reports;
using Extensions;
using ExpertEstimation.Extensions;
using Models.ReportModels.CurrencySummary;
using ViewModels.CurrencySummary;
///<inheritdoc />
public class CurrencySummaryReportModelFactory(
    IReportInformationModelFactory informationModelFactory, CurrencySummaryReportDto dto) : ICurrencySummaryReportModelFactory
{
    private readonly IReportInformationModelFactory _informationModelFactory = informationModelFactory;
    private readonly CurrencySummaryReportDto _dto = dto;
    public CurrencySummaryReportModel Create(CurrencySummaryReportOptionsViewModel optionsViewModel)
    {
        // The project total that each row's share is measured against: base value plus rate
        // adjustment, summed over all currencies including the base one.
        var totalBaseCurrencyValue = this._dto.Currencies.Sum(c => c.TotalBaseValue + c.RateAdjustmentTotal);
        var currencies = new System.Collections.Generic.List<CurrencySummaryReportItemModel>();

        // First throws when no currency matches the base code, so the DTO must contain its base
        // currency.
        var primaryCurrency = this._dto.Currencies.First(c => c.CurrencyCode == this._dto.BaseCurrencyCode);
        currencies.Add(CreateCurrencyModel(primaryCurrency, totalBaseCurrencyValue));

        // Except removes the base row and also collapses any remaining duplicates under default
        // equality before the others are sorted by name.
        currencies.AddRange(CreateCurrencyModels(this._dto.Currencies.Except([primaryCurrency]), totalBaseCurrencyValue)
            .OrderBy(c => c.CurrencyName));

        return new CurrencySummaryReportModel
        {
            ReportInformation = this._informationModelFactory.BuildModel(this._dto.HasProjectWarnings, this._dto.HasProjectErrors, this._dto.ProjectTenderNumber,
                optionsViewModel.ReportOptionsModel),
            BaseCurrencyCode = this._dto.BaseCurrencyCode,
            Currencies = currencies.ToArray()
        };
    }

    private System.Collections.Generic.IEnumerable<CurrencySummaryReportItemModel> CreateCurrencyModels(
        System.Collections.Generic.IEnumerable<CurrencyReportDto> currencies, decimal? totalProjectValue)
        => currencies.Select(c => CreateCurrencyModel(c, totalProjectValue)).ToArray();

    private static CurrencySummaryReportItemModel CreateCurrencyModel(CurrencyReportDto currency,
        decimal? totalProjectValue)
    {
        var summaryReport = new CurrencySummaryReportItemModel
        {
            CurrencyCode = currency.CurrencyCode,
            CurrencyName = currency.CurrencyName,
            BaseCurrencyToCurrency = currency.BaseToCurrencyFactor,
            CurrencyToBaseCurrency = currency.CurrencyToBaseFactor,
            TotalValue = currency.TotalValue,
            TotalBaseValue = currency.TotalBaseValue,
            RateAdjustmentTotal = currency.RateAdjustmentTotal,
            TotalBaseValueIncAdjustment = currency.TotalBaseValue + currency.RateAdjustmentTotal
    };

        // The share is a fraction, not a percentage scaled by 100: a row of 250 against a total of
        // 1000 gives 0.25. A zero total yields zero instead of dividing, and a null total leaves
        // the property unset.
        if (totalProjectValue != null)
        {
            summaryReport.PercentageOfTotalValue = totalProjectValue.IsNullOrZero()
                ? Decimal.Zero
                : summaryReport.TotalBaseValueIncAdjustment / totalProjectValue;
        }

        return summaryReport;
    }
}
