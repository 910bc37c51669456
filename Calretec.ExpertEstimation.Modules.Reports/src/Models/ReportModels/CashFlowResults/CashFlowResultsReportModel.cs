/*
 * Report model holding a cash-flow report's name, its description and its sequence of period
 * results.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CashFlowResults
{
    public class CashFlowResultsReportModel : ExpertEstimationReportModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public IEnumerable<CashFlowResultsPeriodReportModel> DailyResults { get; set; }
    }
}
