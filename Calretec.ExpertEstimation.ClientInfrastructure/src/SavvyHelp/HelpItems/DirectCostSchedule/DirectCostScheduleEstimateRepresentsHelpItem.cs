/*
 * Describes the estimate-represents grid column of the direct cost schedule to the help system
 * through the ISavvyHelpItem members. Each member is a read-only expression-bodied property, so it
 * is worked out again on every read and no state is kept between reads. Content, Title and
 * RelatedHelpTargets give the text and its links. Area, ParentHelpTarget and HelpFilePage place
 * the item under the schedule window and its help page.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleEstimateRepresentsHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text comes from the shared DirectCostScheduleSavvyDescriptions store, so a change
        /// there shows up here.
        /// </summary>
        public string Content => DirectCostScheduleSavvyDescriptions.EstimateRepresents;

        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleEstimateRepresents;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;

        /// <summary>
        /// Fills the {0} {1}: pattern with the strings GetDescription returns for Target and then
        /// ElementType, so the title ends in a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Builds a fresh list of 21 wrapped targets on every read, and Select and ToList keep the
        /// written order; a caller that changes the list does not affect the next read.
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
            SavvyHelpTarget.DirectCostScheduleFormula,
            SavvyHelpTarget.DirectCostScheduleInformation,
            SavvyHelpTarget.DirectCostScheduleItemNumber,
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
        /// This is also rebuilt per read, so two reads give distinct instances.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);

        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";

    }
}
