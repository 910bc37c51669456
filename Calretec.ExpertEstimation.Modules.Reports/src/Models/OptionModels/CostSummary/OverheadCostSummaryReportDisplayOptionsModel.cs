namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostSummary;

/// <summary>
/// Options of the overhead cost summary report.
/// </summary>
public class OverheadCostSummaryReportDisplayOptionsModel : CostSummaryReportDisplayOptionsModel {
}
