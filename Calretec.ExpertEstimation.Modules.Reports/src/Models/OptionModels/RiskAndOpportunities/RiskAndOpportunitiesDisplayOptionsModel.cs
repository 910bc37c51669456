namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.RiskAndOpportunities;

/// <summary>
/// Options of the risk and opportunities report; it has only the common report options.
/// </summary>
public class RiskAndOpportunitiesDisplayOptionsModel : ReportDisplayOptionsModel {
}
