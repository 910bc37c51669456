/*
 * One priced line of a quote in the quote details report. Unlike the summary row models, it holds
 * every amount as a decimal, next to the unit, currency and rate source text. The calculated rate
 * and the total each appear twice, once without and once including the independent cost estimate
 * share.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonQuoteDetails
{
    public class QuotationComparisonQuoteDetailsReportLineModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public decimal FactoredQuantity { get; set; }
        public decimal Rate { get; set; }
        public string Currency { get; set; }
        public string RateSource { get; set; }
        public decimal CalculatedRate { get; set; }
        public decimal CalculatedTotal { get; set; }
        public decimal PercentageOfIndependentCostEstimate { get; set; }
        public decimal IndependentCostEstimateValue { get; set; }
        public decimal TotalIncludingIndependentCostEstimate { get; set; }
        public decimal CalculatedRateIncludingIndependentCostEstimate { get; set; }
    }
}
