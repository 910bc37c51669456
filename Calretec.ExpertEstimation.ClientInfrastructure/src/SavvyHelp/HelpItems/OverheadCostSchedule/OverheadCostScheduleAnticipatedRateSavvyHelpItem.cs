/*
 * Supplies the help entry for the anticipated-rate grid column of the overhead cost schedule as an
 * ISavvyHelpItem. Every member is an expression-bodied read-only property, so the class holds no
 * state. The content text comes from OverheadCostScheduleSavvyDescriptions, and the title is
 * assembled from the descriptions of the target and element type. The related targets and the
 * parent target are rebuilt on every read. The help page file name matches the
 * resource-description item's.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule;

public class OverheadCostScheduleAnticipatedRateSavvyHelpItem : ISavvyHelpItem
{
    public string Content => OverheadCostScheduleSavvyDescriptions.AnticipatedRate;

    public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleAnticipatedRate;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

    public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;

    /// <summary>
    /// Fills the two placeholders with the descriptions of Target and ElementType. A target
    /// described as A and an element type described as B give "A B:", so editing either enum
    /// description changes this title.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Each read allocates a fresh list of 21 entries, wrapping each target in a
    /// RelatedSavvyHelpTarget in the written order. A caller can change the returned list without
    /// affecting later reads, and reordering the entries here changes the order callers receive.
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
            SavvyHelpTarget.OverheadCostScheduleEstimateRepresents,
            SavvyHelpTarget.OverheadCostScheduleFormula,
            SavvyHelpTarget.OverheadCostScheduleParentLineNumber,
            SavvyHelpTarget.OverheadCostScheduleItemState,
            SavvyHelpTarget.OverheadCostScheduleResourceName,
            SavvyHelpTarget.OverheadCostScheduleExcluded,
            SavvyHelpTarget.OverheadCostScheduleItemType,
            SavvyHelpTarget.OverheadCostScheduleWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

    /// <summary>
    /// Refers to the overhead cost schedule window entry, with a new instance created on each read.
    /// </summary>
    public RelatedSavvyHelpTarget ParentHelpTarget => new(SavvyHelpTarget.OverheadCostScheduleWindow);

    public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
}
