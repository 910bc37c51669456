namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostSummary;

/// <summary>
/// Options of the direct cost summary report.
/// </summary>
public class DirectCostSummaryReportDisplayOptionsModel : CostSummaryReportDisplayOptionsModel {
}
