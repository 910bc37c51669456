/*
 * Describes the help entry for the anticipated-rate grid column of the direct cost schedule. It
 * supplies the text, a title built from two enum descriptions, the related entries to link to, a
 * parent entry and a help page. Every property is computed on each read, so nothing is stored or
 * shared between calls.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleAnticipatedRateSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text comes from a static member of the descriptions class and is read again on every
        /// access.
        /// </summary>
        public string Content => DirectCostScheduleSavvyDescriptions.AnticipatedRate;

        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleAnticipatedRate;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;

        /// <summary>
        /// The pattern gives the target's description, a space, then the element type's description
        /// and a colon; with descriptions A and B the title is "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Builds a new list of 21 targets on each get and wraps each one in a related-target
        /// object in the order written. A caller that edits the returned list changes no later
        /// result.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.DirectCostScheduleResourceDescription,
                SavvyHelpTarget.DirectCostScheduleResourceUnit,
                SavvyHelpTarget.DirectCostScheduleResourceRate,
                SavvyHelpTarget.DirectCostScheduleResourceType,
                SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
                SavvyHelpTarget.DirectCostScheduleAnticipatedTotal,
                SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
                SavvyHelpTarget.DirectCostScheduleEstimatedRate,
                SavvyHelpTarget.DirectCostScheduleEstimateRepresents,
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
                SavvyHelpTarget.DirectCostScheduleWindow,
            }
                .Select(t => new RelatedSavvyHelpTarget(t))
                .ToList();

        /// <summary>
        /// Points up to the window entry, which is the same parent the other two direct cost
        /// schedule items use.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);

        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";
    }
}
