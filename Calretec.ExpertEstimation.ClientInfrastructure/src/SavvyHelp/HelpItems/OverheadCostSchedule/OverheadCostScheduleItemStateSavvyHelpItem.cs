/*
 * Supplies the help entry for the Item State grid column of the overhead cost schedule. Consumers
 * read its ISavvyHelpItem properties for the help text, a composed title, related entries, the
 * parent entry and the help page. Each property is expression-bodied, so nothing is cached and
 * every read yields newly computed values.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule
{
    public class OverheadCostScheduleItemStateSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Text comes from the ItemState member of OverheadCostScheduleSavvyDescriptions.
        /// </summary>
        public string Content => OverheadCostScheduleSavvyDescriptions.ItemState;
        public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleItemState;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;
        /// <summary>
        /// Composes the Target description and the ElementType description with a space between and
        /// a colon after, e.g. "Item State Grid Column:" when those descriptions are "Item State"
        /// and "Grid Column".
        /// </summary>
        public string Title => $@"{Target.GetDescription()} {ElementType.GetDescription()}:";
        /// <summary>
        /// Leaves out this item's own ItemState target and maps the rest, in the order written, to
        /// new RelatedSavvyHelpTarget objects. The list is rebuilt on each read, so editing a
        /// returned list has no lasting effect.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
            {
            SavvyHelpTarget.OverheadCostScheduleResourceDescription,
            SavvyHelpTarget.OverheadCostScheduleResourceUnit,
            SavvyHelpTarget.OverheadCostScheduleResourceRate,
            SavvyHelpTarget.OverheadCostScheduleResourceType,
            SavvyHelpTarget.OverheadCostScheduleLineNumber,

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
            SavvyHelpTarget.OverheadCostScheduleResourceName,
            SavvyHelpTarget.OverheadCostScheduleExcluded,
            SavvyHelpTarget.OverheadCostScheduleItemType,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
            SavvyHelpTarget.OverheadCostScheduleWindow
        }
        .Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// The window target also closes the related list, so it is both parent and link.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);

        public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
    }
}
