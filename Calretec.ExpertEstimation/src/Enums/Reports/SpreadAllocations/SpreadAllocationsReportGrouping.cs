/*
 * Two report groupings, each with display text; DirectCostItems is 0 and OverheadAndHiddenItems is
 * 1.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Reports.SpreadAllocations
{
	public enum SpreadAllocationsReportGrouping
	{
		[Description("Direct Cost Items")]
		DirectCostItems,

		[Description("Hidden/Overhead Items")]
		OverheadAndHiddenItems
	}
}
