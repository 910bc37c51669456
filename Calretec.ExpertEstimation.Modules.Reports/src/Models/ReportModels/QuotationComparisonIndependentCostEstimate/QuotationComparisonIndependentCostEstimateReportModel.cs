/*
 * Report-level data for the independent cost estimate comparison report: the comparisons to print,
 * plus options that apply to all of them, namely the estimate line visibility, the resource list
 * display and the set of units to summarise.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Modules.Reports.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonIndependentCostEstimate
{
    public class QuotationComparisonIndependentCostEstimateReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<QuotationComparisonIndependentCostEstimateComparisonModel> Comparisons { get; set; }
        public CostEstimateLineVisibility CostEstimateLineVisibility { get; set; }
        public bool ShowResourceList { get; set; }
        public HashSet<string> UnitsToSummarise { get; set; }
    }
}
