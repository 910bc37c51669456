/*
 * Metric-details report with one entry per metric, plus a separate calculation-sheet report model.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricDetails
{
    public class MetricDetailsReportModel : ExpertEstimationReportModel
    {
        public MetricDetailsCalculationSheetReportModel CalculationSheetReport { get; set; }

        public IEnumerable<MetricDetailsReportItemModel> Metrics { get; set; }
    }
}
