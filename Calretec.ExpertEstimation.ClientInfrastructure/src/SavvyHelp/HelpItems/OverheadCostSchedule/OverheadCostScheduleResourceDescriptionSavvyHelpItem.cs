/*
 * Supplies the help entry for the resource-description grid column of the overhead cost schedule
 * as an ISavvyHelpItem, built the same way as the anticipated-rate item. Content is taken from
 * OverheadCostScheduleSavvyDescriptions, and the title is composed from enum descriptions. The
 * related list and the parent target are recomputed on each access, so nothing is cached or shared
 * between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule;

public class OverheadCostScheduleResourceDescriptionSavvyHelpItem : ISavvyHelpItem
{
    public string Content => OverheadCostScheduleSavvyDescriptions.ResourceDescription;

    public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleResourceDescription;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

    public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;

    /// <summary>
    /// Joins the target and element-type descriptions with a space and ends with a colon. For
    /// example, descriptions A and B give "A B:".
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Builds 20 targets, this item's own included, and maps each one to a RelatedSavvyHelpTarget
    /// in the listed order. Because a new list is allocated per read, changes made by a caller are
    /// discarded on the next access.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
        new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.OverheadCostScheduleResourceDescription,
            SavvyHelpTarget.OverheadCostScheduleResourceUnit,
            SavvyHelpTarget.OverheadCostScheduleResourceRate,
            SavvyHelpTarget.OverheadCostScheduleResourceType,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
            SavvyHelpTarget.OverheadCostScheduleLineNumber,
            SavvyHelpTarget.OverheadCostScheduleInformation,
            SavvyHelpTarget.OverheadCostScheduleItemNumber,
            SavvyHelpTarget.OverheadCostScheduleQuantity,
            SavvyHelpTarget.OverheadCostScheduleUnit,
            SavvyHelpTarget.OverheadCostScheduleEstimatedRate,
            SavvyHelpTarget.OverheadCostScheduleEstimatedTotal,
            SavvyHelpTarget.OverheadCostScheduleFormula,
            SavvyHelpTarget.OverheadCostScheduleParentLineNumber,
            SavvyHelpTarget.OverheadCostScheduleItemState,
            SavvyHelpTarget.OverheadCostScheduleResourceName,
            SavvyHelpTarget.OverheadCostScheduleExcluded,
            SavvyHelpTarget.OverheadCostScheduleItemType,
            SavvyHelpTarget.OverheadCostScheduleWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

    /// <summary>
    /// Each read creates a new reference to the overhead cost schedule window entry.
    /// </summary>
    public RelatedSavvyHelpTarget ParentHelpTarget => new(SavvyHelpTarget.OverheadCostScheduleWindow);

    /// <summary>
    /// Returns the same file name as the anticipated-rate item, so both items point at one help
    /// page.
    /// </summary>
    public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
}
