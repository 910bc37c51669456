/*
 * Describes the excluded grid column of the direct cost schedule through the ISavvyHelpItem
 * members. Each member is an expression-bodied property evaluated on every read, so nothing is
 * cached. Content and Title give the text and heading, and RelatedHelpTargets lists linked parts
 * of the same schedule. ParentHelpTarget and HelpFilePage send the item up to the schedule window
 * and its page.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleExcludedSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text lives in DirectCostScheduleSavvyDescriptions and is not stored in this class.
        /// </summary>
        public string Content => DirectCostScheduleSavvyDescriptions.Excluded;

        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleExcluded;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;

        /// <summary>
        /// Combines the GetDescription strings of Target and ElementType in that order through the
        /// {0} {1}: pattern.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// A new list of 21 wrapped targets is built on every read, keeping the written order, so
        /// callers may change it without side effects.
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
        /// Also constructed anew each time it is read.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);

        /// <summary>
        /// The page name matches the one used by the other items of this window.
        /// </summary>
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";

    }
}
