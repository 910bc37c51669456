/*
 * Supplies the help entry for the Item Type grid column of the overhead cost schedule, answering
 * the ISavvyHelpItem properties with fixed help text, a title, related entries, a parent entry and
 * a help page. All members are expression-bodied properties evaluated on each read, so the class
 * holds no state and has no required call order.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule
{
    public class OverheadCostScheduleItemTypeSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Text comes from the ItemType member of OverheadCostScheduleSavvyDescriptions.
        /// </summary>
        public string Content => OverheadCostScheduleSavvyDescriptions.ItemType;
        public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleItemType;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;
        /// <summary>
        /// Puts the Target description, a space, the ElementType description and a colon together;
        /// with descriptions "Item Type" and "Grid Column" this gives "Item Type Grid Column:".
        /// </summary>
        public string Title => $@"{Target.GetDescription()} {ElementType.GetDescription()}:";
        /// <summary>
        /// This item's own ItemType target is omitted. Each remaining target becomes a new
        /// RelatedSavvyHelpTarget in list order, and a new list is allocated per read, so a
        /// caller's changes never persist.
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
            SavvyHelpTarget.OverheadCostScheduleItemState,
            SavvyHelpTarget.OverheadCostScheduleResourceName,
            SavvyHelpTarget.OverheadCostScheduleExcluded,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
            SavvyHelpTarget.OverheadCostScheduleWindow
        }
        .Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// The window target is also the final related entry, so it appears both as parent and as a
        /// link.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);

        public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
    }
}
