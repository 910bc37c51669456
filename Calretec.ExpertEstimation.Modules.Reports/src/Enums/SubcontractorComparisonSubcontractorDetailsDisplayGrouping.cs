/*
 * Chooses whether subcontractor details are grouped by subcontractor or by item.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Modules.Reports.Enums;

public enum SubcontractorComparisonSubcontractorDetailsDisplayGrouping
{
    [Description("Group Items by Subcontractor")]
    Subcontractor,
    [Description("Group Subcontractors by Item")]
    Item
}
