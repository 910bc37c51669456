/*
 * Describes the Line Number grid column of the direct cost schedule as a help entry behind
 * ISavvyHelpItem. Every property is expression-bodied, so values are computed when read and
 * nothing is cached between reads. Content is DirectCostScheduleSavvyDescriptions.LineNumber, and
 * Title combines the descriptions of the target and of the grid-column element type.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleLineNumberSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => DirectCostScheduleSavvyDescriptions.LineNumber;
        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleLineNumber;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;
        /// <summary>
        /// Produces "&lt;target description&gt; &lt;element-type description&gt;:" by filling the
        /// two placeholders in that order.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Wraps 21 targets in RelatedSavvyHelpTarget: every direct cost schedule target written
        /// here except DirectCostScheduleLineNumber. ParentLineNumber stays in the list. Each read
        /// builds a new list, so nothing a caller changes in it persists.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets 
            => new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.DirectCostScheduleResourceDescription, SavvyHelpTarget.DirectCostScheduleResourceUnit, SavvyHelpTarget.DirectCostScheduleResourceRate, SavvyHelpTarget.DirectCostScheduleResourceType, SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
                SavvyHelpTarget.DirectCostScheduleEstimatedRate, SavvyHelpTarget.DirectCostScheduleEstimateRepresents, SavvyHelpTarget.DirectCostScheduleDescription, SavvyHelpTarget.DirectCostScheduleExcluded, SavvyHelpTarget.DirectCostScheduleFormula,
                SavvyHelpTarget.DirectCostScheduleInformation, SavvyHelpTarget.DirectCostScheduleItemNumber, SavvyHelpTarget.DirectCostScheduleItemState, SavvyHelpTarget.DirectCostScheduleItemType, SavvyHelpTarget.DirectCostScheduleParentLineNumber,
                SavvyHelpTarget.DirectCostScheduleProvisionalSum, SavvyHelpTarget.DirectCostScheduleResourceName, SavvyHelpTarget.DirectCostScheduleUnit, SavvyHelpTarget.DirectCostScheduleAnticipatedTotal, SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
                SavvyHelpTarget.DirectCostScheduleWindow
            }
            .Select(t => new RelatedSavvyHelpTarget(t)).ToList(); 
        /// <summary>
        /// The parent is the window target, which the related list above also ends with.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";
    }
}
