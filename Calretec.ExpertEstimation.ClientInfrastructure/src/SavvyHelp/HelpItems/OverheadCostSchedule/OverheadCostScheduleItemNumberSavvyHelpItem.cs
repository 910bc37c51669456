/*
 * Supplies the help entry for the Item Number grid column of the overhead cost schedule through
 * the ISavvyHelpItem properties: help text, title, related entries, parent entry and help page.
 * Each property is expression-bodied and recomputed on every read, so the class carries no state
 * and can be read in any order.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule
{
    public class OverheadCostScheduleItemNumberSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text is read from the ItemNumber member of OverheadCostScheduleSavvyDescriptions on
        /// each access rather than cached here.
        /// </summary>
        public string Content => OverheadCostScheduleSavvyDescriptions.ItemNumber;
        public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleItemNumber;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;
        /// <summary>
        /// Formed as the Target description, a space, the ElementType description and a trailing
        /// colon, for example "Item Number Grid Column:" if those descriptions were "Item Number"
        /// and "Grid Column".
        /// </summary>
        public string Title => $@"{Target.GetDescription()} {ElementType.GetDescription()}:";
        /// <summary>
        /// Excludes this item's own ItemNumber target and converts each remaining target, in order,
        /// into a new RelatedSavvyHelpTarget. A new list is built on every read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
            {
            SavvyHelpTarget.OverheadCostScheduleResourceDescription,
            SavvyHelpTarget.OverheadCostScheduleResourceUnit,
            SavvyHelpTarget.OverheadCostScheduleResourceRate,
            SavvyHelpTarget.OverheadCostScheduleResourceType,
            SavvyHelpTarget.OverheadCostScheduleLineNumber,

            SavvyHelpTarget.OverheadCostScheduleInformation,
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
        /// Same window target that ends the related list.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);

        public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
    }
}
