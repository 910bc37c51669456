/*
 * Describes the formula grid column of the direct cost schedule to the help system. The
 * ISavvyHelpItem members are getters that build their values on every read and share no state.
 * Content and Title supply the text and heading, and RelatedHelpTargets offers links to other
 * schedule parts. ParentHelpTarget and HelpFilePage attach the item to the schedule window and its
 * page.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleFormulaSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Takes its text from the shared description store for this area.
        /// </summary>
        public string Content => DirectCostScheduleSavvyDescriptions.Formula;

        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleFormula;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;

        /// <summary>
        /// Puts the description of Target first and that of ElementType second in {0} {1}:, so the
        /// heading ends in a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Returns 21 RelatedSavvyHelpTarget objects in the written order, as a new list on each
        /// read that callers may alter freely.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.DirectCostScheduleResourceDescription,
            SavvyHelpTarget.DirectCostScheduleResourceUnit,
            SavvyHelpTarget.DirectCostScheduleResourceRate,
            SavvyHelpTarget.DirectCostScheduleResourceType,
            SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
            SavvyHelpTarget.DirectCostScheduleEstimatedRate,
            SavvyHelpTarget.DirectCostScheduleEstimateRepresents,
            SavvyHelpTarget.DirectCostScheduleDescription,
            SavvyHelpTarget.DirectCostScheduleExcluded,
            SavvyHelpTarget.DirectCostScheduleInformation,
            SavvyHelpTarget.DirectCostScheduleItemNumber,
            SavvyHelpTarget.DirectCostScheduleItemState,
            SavvyHelpTarget.DirectCostScheduleItemType,
            SavvyHelpTarget.DirectCostScheduleLineNumber,
            SavvyHelpTarget.DirectCostScheduleParentLineNumber,
            SavvyHelpTarget.DirectCostScheduleProvisionalSum,
            SavvyHelpTarget.DirectCostScheduleResourceName,
            SavvyHelpTarget.DirectCostScheduleUnit,
            SavvyHelpTarget.DirectCostScheduleAnticipatedTotal,
            SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
            SavvyHelpTarget.DirectCostScheduleWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// A fresh wrapper of the window target is made on each read.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);

        /// <summary>
        /// The page name is the same one the other items here return.
        /// </summary>
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";

    }
}
