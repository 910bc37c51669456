/*
 * Supplies the help entry for the anticipated-total grid column of the direct cost schedule
 * window. Its properties fix the target, element type and area, derive the title from their
 * descriptions, and name the related entries, the parent entry and the help page. Each one is
 * evaluated afresh on every read.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleAnticipatedTotalSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => DirectCostScheduleSavvyDescriptions.AnticipatedTotal;

        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleAnticipatedTotal;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;

        /// <summary>
        /// Both placeholders take enum descriptions, so changing either description changes the
        /// title; the trailing colon comes from the pattern.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Holds the same 21 targets as the anticipated-rate item, with the two anticipated entries
        /// in swapped order. Select keeps that order, and ToList returns a new list per access.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.DirectCostScheduleResourceDescription,
                SavvyHelpTarget.DirectCostScheduleResourceUnit,
                SavvyHelpTarget.DirectCostScheduleResourceRate,
                SavvyHelpTarget.DirectCostScheduleResourceType,
                SavvyHelpTarget.DirectCostScheduleAnticipatedTotal,
                SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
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
        /// Creates a fresh related-target object for the window entry each time it is read.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);

        /// <summary>
        /// All three direct cost schedule items use this page name, so they open the same help
        /// page.
        /// </summary>
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";
    }
}
