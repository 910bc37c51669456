/*
 * Metric-summary report holding one item per metric.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricSummary
{
    public class MetricSummaryReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<MetricSummaryReportItemModel> Metrics { get; set; }
    }
}
