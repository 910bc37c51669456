/*
 * Describes the Information grid column of the direct cost schedule as a help entry, with fixed
 * values behind the ISavvyHelpItem members. Every member is an expression-bodied property, so
 * nothing is stored and each read works its value out again. The body text is read from
 * DirectCostScheduleSavvyDescriptions.Information, and the title and the related list are built
 * from Target and ElementType when they are read.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleInformationSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => DirectCostScheduleSavvyDescriptions.Information;
        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleInformation;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;
        /// <summary>
        /// The first placeholder takes the description of Target and the second that of
        /// ElementType, so the title is the target text, a space, the element-type text and a
        /// colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Wraps 21 direct cost schedule targets in RelatedSavvyHelpTarget objects: every one
        /// listed except this item's own Information target. A new list is built on each read, so
        /// changes a caller makes to it are not kept.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets 
            => new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.DirectCostScheduleResourceDescription, SavvyHelpTarget.DirectCostScheduleResourceUnit, SavvyHelpTarget.DirectCostScheduleResourceRate, SavvyHelpTarget.DirectCostScheduleResourceType, SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
                SavvyHelpTarget.DirectCostScheduleEstimatedRate, SavvyHelpTarget.DirectCostScheduleEstimateRepresents, SavvyHelpTarget.DirectCostScheduleDescription, SavvyHelpTarget.DirectCostScheduleExcluded, SavvyHelpTarget.DirectCostScheduleFormula,
                SavvyHelpTarget.DirectCostScheduleItemNumber, SavvyHelpTarget.DirectCostScheduleItemState, SavvyHelpTarget.DirectCostScheduleItemType, SavvyHelpTarget.DirectCostScheduleLineNumber, SavvyHelpTarget.DirectCostScheduleParentLineNumber,
                SavvyHelpTarget.DirectCostScheduleProvisionalSum, SavvyHelpTarget.DirectCostScheduleResourceName, SavvyHelpTarget.DirectCostScheduleUnit, SavvyHelpTarget.DirectCostScheduleAnticipatedTotal, SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
                SavvyHelpTarget.DirectCostScheduleWindow
            }
            .Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// The window target is both the parent here and the last entry of RelatedHelpTargets.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";
    }
}
