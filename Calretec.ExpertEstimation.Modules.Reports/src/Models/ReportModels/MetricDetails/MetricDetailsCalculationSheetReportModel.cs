/*
 * Wraps a sequence of calculation-sheet lines as a report model of its own.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricDetails
{
    public class MetricDetailsCalculationSheetReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<MetricDetailsCalculationSheetReportItemModel> CalculationSheet { get; set; }
    }
}
