/*
 * Holds the options of the resources report. Each setter stores the value and raises
 * NotifyOfPropertyChange only when Equals reports a change. Rate units and total units are kept in
 * separate arrays, so each column set is chosen independently.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;

/// <summary>
/// Options of the resources report: grouping, filters, sort order and the resources, unit rate
/// and total columns and carbon factors shown.
/// </summary>
public class ResourcesReportDisplayOptionsModel : ReportDisplayOptionsModel {
	/// <summary>
	/// Starts at the zero member of ResourceReportGrouping.
	/// </summary>
	private ResourceReportGrouping groupBy;
	/// <summary>
	/// Both filters start false until set.
	/// </summary>
	private bool showOnlyResourcesWithSupplier;
	private bool showOnlyResourcesWithUsage;
	private string sortBy;
	private bool sortDescending;
	/// <summary>
	/// Null until set, while the three string arrays start empty.
	/// </summary>
	private Guid[] selectedResourceIds;
	private string[] selectedRateUnits = Array.Empty<string>();
	private string[] selectedTotalUnits = Array.Empty<string>();
	private string[] selectedFactors = Array.Empty<string>();

	public ResourceReportGrouping GroupBy {
		get => groupBy;
		set {
			if (Equals(groupBy, value)) {
				return;
			}
			groupBy = value;
			NotifyOfPropertyChange(nameof(GroupBy));
		}
	}

	public bool ShowOnlyResourcesWithSupplier {
		get => showOnlyResourcesWithSupplier;
		set {
			if (Equals(showOnlyResourcesWithSupplier, value)) {
				return;
			}
			showOnlyResourcesWithSupplier = value;
			NotifyOfPropertyChange(nameof(ShowOnlyResourcesWithSupplier));
		}
	}

	public bool ShowOnlyResourcesWithUsage {
		get => showOnlyResourcesWithUsage;
		set {
			if (Equals(showOnlyResourcesWithUsage, value)) {
				return;
			}
			showOnlyResourcesWithUsage = value;
			NotifyOfPropertyChange(nameof(ShowOnlyResourcesWithUsage));
		}
	}

	/// <summary>
	/// Strings compare by value, so setting the same name again raises nothing.
	/// </summary>
	public string SortBy {
		get => sortBy;
		set {
			if (Equals(sortBy, value)) {
				return;
			}
			sortBy = value;
			NotifyOfPropertyChange(nameof(SortBy));
		}
	}

	public bool SortDescending {
		get => sortDescending;
		set {
			if (Equals(sortDescending, value)) {
				return;
			}
			sortDescending = value;
			NotifyOfPropertyChange(nameof(SortDescending));
		}
	}

	/// <summary>
	/// Compared by reference. A new array with the same ids still notifies, but changing the
	/// current array's elements raises nothing.
	/// </summary>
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

	public string[] SelectedRateUnits {
		get => selectedRateUnits;
		set {
			if (Equals(selectedRateUnits, value)) {
				return;
			}
			selectedRateUnits = value;
			NotifyOfPropertyChange(nameof(SelectedRateUnits));
		}
	}

	public string[] SelectedTotalUnits {
		get => selectedTotalUnits;
		set {
			if (Equals(selectedTotalUnits, value)) {
				return;
			}
			selectedTotalUnits = value;
			NotifyOfPropertyChange(nameof(SelectedTotalUnits));
		}
	}

	public string[] SelectedFactors {
		get => selectedFactors;
		set {
			if (Equals(selectedFactors, value)) {
				return;
			}
			selectedFactors = value;
			NotifyOfPropertyChange(nameof(SelectedFactors));
		}
	}
}
