/*
 * Holds the options of the resource usage tree report. Each setter stores the value and raises
 * NotifyOfPropertyChange only when Equals sees a change.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ResourceUsage;

/// <summary>
/// Options of the resource usage tree report: the resources selected and whether assignments
/// and usage paths are shown.
/// </summary>
public class ResourceUsageTreeDisplayOptionsModel : ReportDisplayOptionsModel {
	/// <summary>
	/// Null until set. Compared by reference, so only a different array instance notifies, and
	/// in-place edits raise nothing.
	/// </summary>
	private Guid[] selectedResourceIds;
	/// <summary>
	/// Both flags start false.
	/// </summary>
	private bool showResourceAssignments;
	private bool showUsagePath;

	public Guid[] SelectedResourceIds {
		get => selectedResourceIds;
		set {
			if (Equals(selectedResourceIds, value)) {
				return;
			}
			selectedResourceIds = value;
			NotifyOfPropertyChange(nameof(SelectedResourceIds));
		}
	}

	public bool ShowResourceAssignments {
		get => showResourceAssignments;
		set {
			if (Equals(showResourceAssignments, value)) {
				return;
			}
			showResourceAssignments = value;
			NotifyOfPropertyChange(nameof(ShowResourceAssignments));
		}
	}

	public bool ShowUsagePath {
		get => showUsagePath;
		set {
			if (Equals(showUsagePath, value)) {
				return;
			}
			showUsagePath = value;
			NotifyOfPropertyChange(nameof(ShowUsagePath));
		}
	}
}
