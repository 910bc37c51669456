/*
 * Top-level model for the currency-analysis report. It holds the currencies to show, direct and
 * overhead rows, a flag for resource-type columns, and grand totals in the same two dictionary
 * shapes as each row's figures.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencyAnalysis
{
    public class CurrencyAnalysisReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<string> DisplayedCurrencies { get; set; }

        public IEnumerable<CurrencyAnalysisReportItemModel> DirectItems { get; set; }

        public IEnumerable<CurrencyAnalysisReportItemModel> OverheadItems { get; set; }

        public bool ShowResourceTypes { get; set; }

        public decimal? EstimatedTotal { get; set; }

        public IDictionary<string, Dictionary<string, decimal>> ResourceTypeTotalsByCurrency { get; set; }

        public IDictionary<string, decimal> TotalsByCurrency { get; set; }
    }
}
