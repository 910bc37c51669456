/*
 * Supplies the help entry for the Line Number grid column of the overhead cost schedule. Code
 * using ISavvyHelpItem reads its help text, a title built from enum descriptions, related entries,
 * a parent entry and a help page. Each property is expression-bodied and recomputed on every read,
 * so there is no shared state and no call order.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule
{
    public class OverheadCostScheduleLineNumberSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Text comes from the LineNumber member of OverheadCostScheduleSavvyDescriptions.
        /// </summary>
        public string Content => OverheadCostScheduleSavvyDescriptions.LineNumber;
        public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleLineNumber;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;
        /// <summary>
        /// The Target description and ElementType description are joined by a space and followed by
        /// a colon, e.g. "Line Number Grid Column:" if they read "Line Number" and "Grid Column".
        /// </summary>
        public string Title => $@"{Target.GetDescription()} {ElementType.GetDescription()}:";
        /// <summary>
        /// This item's own LineNumber target is left out, and Information takes its place at the
        /// end of the first group. The blank line only groups entries and has no effect on the
        /// list. Every read maps the targets in order to new RelatedSavvyHelpTarget objects in a
        /// fresh list.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
            {
            SavvyHelpTarget.OverheadCostScheduleResourceDescription,
            SavvyHelpTarget.OverheadCostScheduleResourceUnit,
            SavvyHelpTarget.OverheadCostScheduleResourceRate,
            SavvyHelpTarget.OverheadCostScheduleResourceType,
            SavvyHelpTarget.OverheadCostScheduleInformation,

            SavvyHelpTarget.OverheadCostScheduleItemNumber,
            SavvyHelpTarget.OverheadCostScheduleDescription,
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
            SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
            SavvyHelpTarget.OverheadCostScheduleWindow
        }
        .Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// The window target is also the last related entry, so it appears both as parent and as a
        /// link.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);
        public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
    }
}
