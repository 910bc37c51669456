/*
 * Describes the Item State grid column of the direct cost schedule as a help entry for the
 * ISavvyHelpItem interface. No field backs any member: each expression-bodied property returns a
 * constant or builds its value when read. The content string is taken from
 * DirectCostScheduleSavvyDescriptions.ItemState, and Title is composed from the descriptions of
 * Target and ElementType.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleItemStateSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => DirectCostScheduleSavvyDescriptions.ItemState;
        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleItemState;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;
        /// <summary>
        /// The title is built from two descriptions, first Target's and then ElementType's, joined
        /// by a space and ended with a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Holds every direct cost schedule target written here except DirectCostScheduleItemState
        /// itself, 21 in all, mapped to RelatedSavvyHelpTarget. Because the list and its wrappers
        /// are recreated per read, two reads return different list instances.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
            => new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.DirectCostScheduleResourceDescription, SavvyHelpTarget.DirectCostScheduleResourceUnit, SavvyHelpTarget.DirectCostScheduleResourceRate, SavvyHelpTarget.DirectCostScheduleResourceType, SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
                SavvyHelpTarget.DirectCostScheduleEstimatedRate, SavvyHelpTarget.DirectCostScheduleEstimateRepresents, SavvyHelpTarget.DirectCostScheduleDescription, SavvyHelpTarget.DirectCostScheduleExcluded, SavvyHelpTarget.DirectCostScheduleFormula,
                SavvyHelpTarget.DirectCostScheduleInformation, SavvyHelpTarget.DirectCostScheduleItemNumber, SavvyHelpTarget.DirectCostScheduleItemType, SavvyHelpTarget.DirectCostScheduleLineNumber, SavvyHelpTarget.DirectCostScheduleParentLineNumber,
                SavvyHelpTarget.DirectCostScheduleProvisionalSum, SavvyHelpTarget.DirectCostScheduleResourceName, SavvyHelpTarget.DirectCostScheduleUnit, SavvyHelpTarget.DirectCostScheduleAnticipatedTotal, SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
                SavvyHelpTarget.DirectCostScheduleWindow
            }
            .Select(t => new RelatedSavvyHelpTarget(t)).ToList(); 
        /// <summary>
        /// The window serves as parent and also closes the related list.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";
    }
}
