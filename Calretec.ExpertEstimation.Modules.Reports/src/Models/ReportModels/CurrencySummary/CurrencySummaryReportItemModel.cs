/*
 * One currency row of the currency-summary report, with exchange factors in both directions,
 * totals before and after rate adjustment, and its share of the total value. Nothing here computes
 * these, so the builder must keep them consistent.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencySummary
{
    public class CurrencySummaryReportItemModel
    {
        public string CurrencyCode { get; set; }

        public string CurrencyName { get; set; }

        public decimal? BaseCurrencyToCurrency { get; set; }

        public decimal? CurrencyToBaseCurrency { get; set; }

        public decimal? TotalValue { get; set; }

        public decimal? TotalBaseValue { get; set; }

        public decimal? RateAdjustmentTotal { get; set; }

        public decimal? TotalBaseValueIncAdjustment { get; set; }

        public decimal? PercentageOfTotalValue { get; set; }
    }
}
