/*
 * Holds the options of the group resources report. Each setter stores the value and raises
 * NotifyOfPropertyChange only when Equals finds a change. Because the notification follows the
 * store, listeners read the new value. Nothing here validates the options or ties them together.
 * Depth, visibility and filters are kept exactly as given.
 */
using System;
using Calretec.ExpertEstimation.Modules.Reports.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.GroupResource;

/// <summary>
/// Options of the group resources report: which estimate lines show, how deep group resources
/// are exploded, the resources selected and the unit and carbon factor columns shown.
/// </summary>
public class ProjectGroupResourcesReportDisplayOptionsModel : ReportDisplayOptionsModel {
	/// <summary>
	/// Starts at the enum's zero value until a caller sets it.
	/// </summary>
	private CostEstimateLineVisibility costEstimateLineVisibility;
	/// <summary>
	/// Any int is accepted, including zero and negative values, because no range is enforced here.
	/// </summary>
	private int groupResourceDepth;
	private bool showDefineValue;
	private bool showResourceList;
	private bool substituteLineResourceDescription;
	private bool onlyShowResourcesWithAllocationsOrCostEstimateAllocations;
	/// <summary>
	/// Null until set, while the unit and factor arrays start empty. Both null and empty therefore
	/// need handling.
	/// </summary>
	private Guid[] selectedItemIds;
	/// <summary>
	/// Starts empty rather than null, so a consumer can enumerate it straight away.
	/// </summary>
	private string[] selectedUnits = Array.Empty<string>();
	private string[] selectedFactors = Array.Empty<string>();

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

	public bool OnlyShowResourcesWithAllocationsOrCostEstimateAllocations {
		get => onlyShowResourcesWithAllocationsOrCostEstimateAllocations;
		set {
			if (Equals(onlyShowResourcesWithAllocationsOrCostEstimateAllocations, value)) {
				return;
			}
			onlyShowResourcesWithAllocationsOrCostEstimateAllocations = value;
			NotifyOfPropertyChange(nameof(OnlyShowResourcesWithAllocationsOrCostEstimateAllocations));
		}
	}

	/// <summary>
	/// Compared by reference. A new array with equal ids still notifies, and in-place edits to the
	/// current array raise nothing.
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
}
