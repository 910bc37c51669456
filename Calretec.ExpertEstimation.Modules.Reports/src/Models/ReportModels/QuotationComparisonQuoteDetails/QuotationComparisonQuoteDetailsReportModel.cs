/*
 * One quote in the quote details report: its name and description, the quoted lines, and decimal
 * totals before and after the independent cost estimate value. Rank is nullable, so a quote may
 * have no rank, and LinesRepresentResources flags whether the lines stand for resources.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonQuoteDetails
{
    public class QuotationComparisonQuoteDetailsReportModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int? Rank { get; set; }
        public bool LinesRepresentResources { get; set; }
        public IEnumerable<QuotationComparisonQuoteDetailsReportLineModel> QuotedLines { get; set; }
        public decimal CalculatedTotal { get; set; }
        public decimal IndependentCostEstimateValue { get; set; }
        public decimal TotalIncludingIndependentCostEstimate { get; set; }
    }
}
