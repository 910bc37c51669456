/*
 * Supplies the help entry for the estimated-total grid column of the overhead cost schedule
 * window. It only returns constants and values derived from them, so it keeps no state between
 * reads. Title depends on Target and ElementType, while RelatedHelpTargets and ParentHelpTarget
 * create new objects each time they are read.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

#endregion

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule
{
    /// <summary>
    /// Has no fields or constructor, so any number of instances behave the same.
    /// </summary>
    public class OverheadCostScheduleEstimatedTotalSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text comes from a static member of the descriptions holder.
        /// </summary>
        public string Content => OverheadCostScheduleSavvyDescriptions.EstimatedTotal;

        public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleEstimatedTotal;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;

        /// <summary>
        /// The heading is formed from the two enum descriptions, separated by a space and ending in
        /// a colon, so it follows any change to either enum value.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists 21 targets, leaving out this entry's own target; because the list is new on every
        /// read, changes made by callers do not persist.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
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
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);

        /// <summary>
        /// The same window page is shared by the other column entries.
        /// </summary>
        public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
    }
}
