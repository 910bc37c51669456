/*
 * Produces the currency summary, with the model as the single top-level record. An
 * AddDynamicContent callback adds one band listing each currency. Each row shows both exchange
 * rates, totals in the currency and in the base currency, the rate adjustment, the adjusted base
 * total and the currency's share of the overall total.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencySummary;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CurrencySummary
{
    /// <summary>
    /// Currency summary: one row per currency used in the project, with its exchange rates and totals.
    /// </summary>
    public class CurrencySummaryReport : ExpertEstimationReport
    {
        public CurrencySummaryReport(CurrencySummaryReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Both directions of exchange rate come from separate model fields; neither is
                // derived from the other here. Each uses the rate formatter. "% of Total" is the
                // only column in this report with the Percentage format.
                PlainReportLayout.AddTableBand(this, "Currencies", width, formatters,
                    new ReportColumn("Code", "CurrencyCode"),
                    new ReportColumn("Currency", "CurrencyName"),
                    new ReportColumn("Base to Currency", "BaseCurrencyToCurrency", ReportColumnFormat.Rate),
                    new ReportColumn("Currency to Base", "CurrencyToBaseCurrency", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "TotalValue", ReportColumnFormat.Total),
                    new ReportColumn("Base Total", "TotalBaseValue", ReportColumnFormat.Total),
                    new ReportColumn("Rate Adjustment", "RateAdjustmentTotal", ReportColumnFormat.Total),
                    new ReportColumn("Base Total inc. Adjustment", "TotalBaseValueIncAdjustment", ReportColumnFormat.Total),
                    new ReportColumn("% of Total", "PercentageOfTotalValue", ReportColumnFormat.Percentage));
            });
        }
    }
}
