/*
 * Describes the Item Type grid column of the direct cost schedule as a help entry implementing
 * ISavvyHelpItem. Its properties are expression-bodied, so the item keeps no state and every read
 * yields a newly computed value. The Content text comes from
 * DirectCostScheduleSavvyDescriptions.ItemType, and Title and RelatedHelpTargets are derived from
 * the fixed target and the grid-column element type.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleItemTypeSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => DirectCostScheduleSavvyDescriptions.ItemType;
        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleItemType;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;
        /// <summary>
        /// Target's description fills the first slot and ElementType's the second, followed by a
        /// colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Builds 21 RelatedSavvyHelpTarget entries from the schedule's targets, omitting this
        /// item's own ItemType target and including Information. The list is rebuilt on every
        /// access, so a caller's changes to it do not carry over to the next read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
            => new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.DirectCostScheduleResourceDescription, SavvyHelpTarget.DirectCostScheduleResourceUnit, SavvyHelpTarget.DirectCostScheduleResourceRate, SavvyHelpTarget.DirectCostScheduleResourceType, SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
                SavvyHelpTarget.DirectCostScheduleEstimatedRate, SavvyHelpTarget.DirectCostScheduleEstimateRepresents, SavvyHelpTarget.DirectCostScheduleDescription, SavvyHelpTarget.DirectCostScheduleExcluded, SavvyHelpTarget.DirectCostScheduleFormula,
                SavvyHelpTarget.DirectCostScheduleInformation, SavvyHelpTarget.DirectCostScheduleItemNumber, SavvyHelpTarget.DirectCostScheduleItemState, SavvyHelpTarget.DirectCostScheduleLineNumber, SavvyHelpTarget.DirectCostScheduleParentLineNumber,
                SavvyHelpTarget.DirectCostScheduleProvisionalSum, SavvyHelpTarget.DirectCostScheduleResourceName, SavvyHelpTarget.DirectCostScheduleUnit, SavvyHelpTarget.DirectCostScheduleAnticipatedTotal, SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
                SavvyHelpTarget.DirectCostScheduleWindow
            }
            .Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// The window target is returned as parent and is also the final related entry.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";
    }
}
