/*
 * One row of the currency-analysis report, used in both the direct and overhead lists of
 * CurrencyAnalysisReportModel. ResourceTypeValuesByCurrency nests one dictionary inside another,
 * while CurrencyTotals holds one flat figure per key. The line number is text here, not an int.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencyAnalysis
{
    public class CurrencyAnalysisReportItemModel : IFormatReportItems
    {
        public string LineNumber { get; set; }

        public string ItemNumber { get; set; }

        public string Description { get; set; }

        public decimal? Quantity { get; set; }

        public string Unit { get; set; }

        public decimal? EstimatedRate { get; set; }

        public decimal? EstimatedTotal { get; set; }

        public IDictionary<string, Dictionary<string, decimal>> ResourceTypeValuesByCurrency { get; set; }

        public IDictionary<string, decimal> CurrencyTotals { get; set; }

        public bool ContributesToTotal { get; set; }

        public bool IsUnderlined { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public System.Windows.Media.Color? Highlight { get; set; }
    }
}
