using Calretec.ExpertEstimation.Enums.Reports.SpreadAllocations;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadAllocations;

/// <summary>
/// Options of the spread allocations report: the grouping chosen, and whether items without
/// allocations are left out (only offered with the allocated item focus).
/// </summary>
public class SpreadAllocationsDisplayOptionsModel : ReportDisplayOptionsModel {
	private SpreadAllocationsReportGrouping selectedGrouping;
	private bool onlyShowItemsWithAllocations;

	public SpreadAllocationsReportGrouping SelectedGrouping {
		get => selectedGrouping;
		set {
			if (Equals(selectedGrouping, value)) {
				return;
			}
			selectedGrouping = value;
			NotifyOfPropertyChange(nameof(SelectedGrouping));
		}
	}

	public bool OnlyShowItemsWithAllocations {
		get => onlyShowItemsWithAllocations;
		set {
			if (Equals(onlyShowItemsWithAllocations, value)) {
				return;
			}
			onlyShowItemsWithAllocations = value;
			NotifyOfPropertyChange(nameof(OnlyShowItemsWithAllocations));
		}
	}

	[System.Xml.Serialization.XmlIgnore]
	public bool AllocatedItemFocus => SelectedGrouping == SpreadAllocationsReportGrouping.OverheadAndHiddenItems;
}
