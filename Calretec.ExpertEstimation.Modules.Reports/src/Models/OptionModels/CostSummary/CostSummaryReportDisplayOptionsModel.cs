/*
 * Holds the options of the direct and overhead cost summary reports as properties. Each setter
 * raises NotifyOfPropertyChange only when Equals reports a change. The field is stored before the
 * notification, so a listener that reads the property sees the new value. The class also turns on
 * the user-defined page break option.
 */
using System;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostSummary;

/// <summary>
/// Options shared by the direct and overhead cost summary reports: the items selected, the
/// columns shown and the sort order.
/// </summary>
public class CostSummaryReportDisplayOptionsModel : ReportDisplayOptionsModel {
	/// <summary>
	/// Null until set. Whether a new filter instance counts as a change depends on the filter
	/// type's own Equals.
	/// </summary>
	private CostScheduleItemSelectionFilterModel itemSelectionFilter;
	/// <summary>
	/// Starts null, while the unit and factor arrays start empty. Readers must handle a null
	/// selection as well as an empty one.
	/// </summary>
	private Guid[] selectedItemIds;
	/// <summary>
	/// Starting empty lets a consumer enumerate the selection without a null check, until a caller
	/// assigns null.
	/// </summary>
	private string[] selectedUnits = Array.Empty<string>();
	private string[] selectedFactors = Array.Empty<string>();
	private bool showAnticipatedTotals;
	private bool showDefineValue;
	private bool showOnlyItemsWithQuantity;
	private bool showResourceTypeRates;
	private bool showResourceTypeTotals;
	private string sortBy;
	private bool sortDescending;

	public CostScheduleItemSelectionFilterModel ItemSelectionFilter {
		get => itemSelectionFilter;
		set {
			if (Equals(itemSelectionFilter, value)) {
				return;
			}
			itemSelectionFilter = value;
			NotifyOfPropertyChange(nameof(ItemSelectionFilter));
		}
	}

	/// <summary>
	/// Equals compares arrays by reference. A new array with the same ids still notifies, but
	/// editing the current array in place raises nothing. Assign a new array to publish a change.
	/// </summary>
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

	public string[] SelectedUnits {
		get => selectedUnits;
		set {
			if (Equals(selectedUnits, value)) {
				return;
			}
			selectedUnits = value;
			NotifyOfPropertyChange(nameof(SelectedUnits));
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

	public bool ShowAnticipatedTotals {
		get => showAnticipatedTotals;
		set {
			if (Equals(showAnticipatedTotals, value)) {
				return;
			}
			showAnticipatedTotals = value;
			NotifyOfPropertyChange(nameof(ShowAnticipatedTotals));
		}
	}

	public bool ShowDefineValue {
		get => showDefineValue;
		set {
			if (Equals(showDefineValue, value)) {
				return;
			}
			showDefineValue = value;
			NotifyOfPropertyChange(nameof(ShowDefineValue));
		}
	}

	public bool ShowOnlyItemsWithQuantity {
		get => showOnlyItemsWithQuantity;
		set {
			if (Equals(showOnlyItemsWithQuantity, value)) {
				return;
			}
			showOnlyItemsWithQuantity = value;
			NotifyOfPropertyChange(nameof(ShowOnlyItemsWithQuantity));
		}
	}

	public bool ShowResourceTypeRates {
		get => showResourceTypeRates;
		set {
			if (Equals(showResourceTypeRates, value)) {
				return;
			}
			showResourceTypeRates = value;
			NotifyOfPropertyChange(nameof(ShowResourceTypeRates));
		}
	}

	public bool ShowResourceTypeTotals {
		get => showResourceTypeTotals;
		set {
			if (Equals(showResourceTypeTotals, value)) {
				return;
			}
			showResourceTypeTotals = value;
			NotifyOfPropertyChange(nameof(ShowResourceTypeTotals));
		}
	}

	/// <summary>
	/// Strings compare by value, so setting the same column name again raises nothing. Null is
	/// accepted and stored as given.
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
	/// Has no setter, so the value is true for every instance of both summaries.
	/// </summary>
	public override bool ShowUserDefinedPageBreaksOption => true;
}
