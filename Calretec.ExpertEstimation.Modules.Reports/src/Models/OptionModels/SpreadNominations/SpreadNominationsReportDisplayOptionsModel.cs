using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadNominations;

/// <summary>
/// Options of the spread nominations report: the items selected and whether received spread
/// pools are listed.
/// </summary>
public class SpreadNominationsReportDisplayOptionsModel : ReportDisplayOptionsModel {
	private Guid[] selectedItemIds;
	private bool showReceivedSpreadPools;

	public Guid[] SelectedItemIds {
		get => selectedItemIds;
		set {
			if (Equals(selectedItemIds, value)) {
				return;
			}
			selectedItemIds = value;
			NotifyOfPropertyChange(nameof(SelectedItemIds));
		}
	}

	public bool ShowReceivedSpreadPools {
		get => showReceivedSpreadPools;
		set {
			if (Equals(showReceivedSpreadPools, value)) {
				return;
			}
			showReceivedSpreadPools = value;
			NotifyOfPropertyChange(nameof(ShowReceivedSpreadPools));
		}
	}
}
