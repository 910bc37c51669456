namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CurrencyAnalysis;

/// <summary>
/// Options of the currency analysis report: whether the resource type columns are shown.
/// </summary>
public class CurrencyAnalysisReportDisplayOptionsModel : ReportDisplayOptionsModel {
	private bool showResourceTypes;

	public bool ShowResourceTypes {
		get => showResourceTypes;
		set {
			if (Equals(showResourceTypes, value)) {
				return;
			}
			showResourceTypes = value;
			NotifyOfPropertyChange(nameof(ShowResourceTypes));
		}
	}
}
