/*
 * Describes the estimated-total grid column of the direct cost schedule to the help system. The
 * ISavvyHelpItem members are computed getters with no backing fields, so each read yields a fresh
 * value. Content and Title supply what is shown, and RelatedHelpTargets links other parts of the
 * same schedule. ParentHelpTarget and HelpFilePage point at the schedule window and its page.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleEstimatedTotalSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Reads the EstimateTotal member of the shared description store.
        /// </summary>
        public string Content => DirectCostScheduleSavvyDescriptions.EstimateTotal;

        /// <summary>
        /// Target also feeds Title, so changing it changes the heading too.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleEstimatedTotal;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;

        /// <summary>
        /// Formats the descriptions of Target and ElementType into {0} {1}:, giving a heading that
        /// ends with a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Wraps each of the 21 listed targets in a RelatedSavvyHelpTarget and returns a new list
        /// per read, in the written order.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.DirectCostScheduleResourceDescription,
            SavvyHelpTarget.DirectCostScheduleResourceUnit,
            SavvyHelpTarget.DirectCostScheduleResourceRate,
            SavvyHelpTarget.DirectCostScheduleResourceType,
            SavvyHelpTarget.DirectCostScheduleEstimatedRate,
            SavvyHelpTarget.DirectCostScheduleEstimateRepresents,
            SavvyHelpTarget.DirectCostScheduleDescription,
            SavvyHelpTarget.DirectCostScheduleExcluded,
            SavvyHelpTarget.DirectCostScheduleFormula,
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
        /// Each read creates a separate wrapper of the window target.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);

        /// <summary>
        /// This page name is shared with the other direct cost schedule items here.
        /// </summary>
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";

    }
}
