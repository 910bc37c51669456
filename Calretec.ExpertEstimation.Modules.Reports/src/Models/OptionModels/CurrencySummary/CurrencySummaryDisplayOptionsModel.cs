namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CurrencySummary;

/// <summary>
/// Options of the currency summary report; it has only the common report options.
/// </summary>
public class CurrencySummaryDisplayOptionsModel : ReportDisplayOptionsModel {
}
