namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisons;

/// <summary>
/// Options of the quotation comparisons report; it has only the common report options.
/// </summary>
public class QuotationComparisonsReportDisplayOptionsModel : ReportDisplayOptionsModel {
}
