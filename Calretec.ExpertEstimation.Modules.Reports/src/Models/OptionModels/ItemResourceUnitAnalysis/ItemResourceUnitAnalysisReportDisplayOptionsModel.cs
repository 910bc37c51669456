namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemResourceUnitAnalysis;

/// <summary>
/// Options of the item resource unit analysis report: the unit analysed and whether direct and
/// overhead items are included.
/// </summary>
public class ItemResourceUnitAnalysisReportDisplayOptionsModel : ReportDisplayOptionsModel {
	private string selectedUnit;
	private bool showDirectItems = true;
	private bool showOverheadItems = true;

	public string SelectedUnit {
		get => selectedUnit;
		set {
			if (Equals(selectedUnit, value)) {
				return;
			}
			selectedUnit = value;
			NotifyOfPropertyChange(nameof(SelectedUnit));
		}
	}

	public bool ShowDirectItems {
		get => showDirectItems;
		set {
			if (Equals(showDirectItems, value)) {
				return;
			}
			showDirectItems = value;
			NotifyOfPropertyChange(nameof(ShowDirectItems));
		}
	}

	public bool ShowOverheadItems {
		get => showOverheadItems;
		set {
			if (Equals(showOverheadItems, value)) {
				return;
			}
			showOverheadItems = value;
			NotifyOfPropertyChange(nameof(ShowOverheadItems));
		}
	}
}
