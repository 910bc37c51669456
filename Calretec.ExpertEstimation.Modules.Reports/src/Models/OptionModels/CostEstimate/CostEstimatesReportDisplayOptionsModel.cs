/*
 * Holds the user's display choices for a cost estimate report as bindable properties, layered on
 * the base report display options. Every setter compares the incoming value with its backing field
 * and returns early when they match. NotifyOfPropertyChange, from the base class, therefore fires
 * only on a real change, so repeated assignments of the same value cause no refresh or feedback
 * loop in bound views.
 */
using System;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostEstimate;

public class CostEstimatesReportDisplayOptionsModel : ReportDisplayOptionsModel {
	private CostEstimateLineVisibility costEstimateLineVisibility;
	private int groupResourceDepth;
	private bool showResourceList;
	private bool showDefineValue;
	private Guid[] selectedItemIds;
	private string[] selectedUnits;
	/// <summary>
	/// Starts as an empty array, unlike selectedItemIds and selectedUnits, which stay null until
	/// assigned, so readers of SelectedTotalUnits can enumerate it before any assignment.
	/// </summary>
	private string[] selectedTotalUnits = Array.Empty<String>();
	private CostScheduleItemSelectionFilterModel itemSelectionFilter;
	private bool substituteLineResourceDescription;
	private bool showItemNotes;
	private ItemNotesImageMode itemNotesImageMode = ItemNotesImageMode.Default;

	/// <summary>
	/// Overrides the base flag to true, so this report type offers the user-defined page breaks
	/// option.
	/// </summary>
	public override bool ShowUserDefinedPageBreaksOption => true;
	
	public CostEstimateLineVisibility CostEstimateLineVisibility {
		get => costEstimateLineVisibility;
		set {
			if (Equals(costEstimateLineVisibility, value)) {
				return;
			}

			costEstimateLineVisibility = value;
			NotifyOfPropertyChange(nameof(CostEstimateLineVisibility));
		}
	}

	public int GroupResourceDepth {
		get => groupResourceDepth;
		set {
			if (Equals(groupResourceDepth, value)) {
				return;
			}
			groupResourceDepth = value;
			NotifyOfPropertyChange(nameof(GroupResourceDepth));
		}
	}

	public bool ShowResourceList {
		get => showResourceList;
		set {
			if (Equals(showResourceList, value)) {
				return;
			}
			showResourceList = value;
			NotifyOfPropertyChange(nameof(ShowResourceList));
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

	public Guid[] SelectedItemIds {
		get => selectedItemIds;
		set {
			// For arrays, Equals compares references, so assigning a new array holding the same
			// ids still raises a notification, while changing elements of the current array in
			// place raises none.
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

	public string[] SelectedTotalUnits {
		get => selectedTotalUnits;
		set {
			// The same reference comparison as SelectedItemIds applies, so only a new array
			// instance triggers a notification.
			if (Equals(selectedTotalUnits, value)) {
				return;
			}

			selectedTotalUnits = value;
			NotifyOfPropertyChange(nameof(SelectedTotalUnits));
		}
	}

	public CostScheduleItemSelectionFilterModel ItemSelectionFilter {
		get => itemSelectionFilter;
		set {
			// ReferenceEquals ignores any Equals override on the filter type, so only reassigning
			// the very same instance is treated as no change.
			if (ReferenceEquals(itemSelectionFilter, value)) {
				return;
			}
			itemSelectionFilter = value;
			NotifyOfPropertyChange(nameof(ItemSelectionFilter));
		}
	}

	public bool SubstituteLineResourceDescription {
		get => substituteLineResourceDescription;
		set {
			if (Equals(substituteLineResourceDescription, value)) {
				return;
			}
			substituteLineResourceDescription = value;
			NotifyOfPropertyChange(nameof(SubstituteLineResourceDescription));
		}
	}
	
	public bool ShowItemNotes {
		get => showItemNotes;
		set {
			if (Equals(showItemNotes, value)) {
				return;
			}

			showItemNotes = value;
			NotifyOfPropertyChange(nameof(ShowItemNotes));
		}
	}

	public ItemNotesImageMode ItemNotesImageMode {
		get => itemNotesImageMode;
		set {
			if (Equals(itemNotesImageMode, value)) {
				return;
			}

			itemNotesImageMode = value;
			NotifyOfPropertyChange(nameof(ItemNotesImageMode));
		}
	}
}
