/*
 * Describes the Item Number grid column of the direct cost schedule as a help entry, with constant
 * answers behind the ISavvyHelpItem members. Each property is expression-bodied and holds no
 * state. The help text comes from DirectCostScheduleSavvyDescriptions.ItemNumber, while Title and
 * RelatedHelpTargets are recomputed from the item's target and element type each time they are
 * read.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleItemNumberSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => DirectCostScheduleSavvyDescriptions.ItemNumber;
        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleItemNumber;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;
        /// <summary>
        /// FormatWith puts Target's description before ElementType's, giving "&lt;target text&gt;
        /// &lt;element-type text&gt;:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Lists the 21 other direct cost schedule targets. DirectCostScheduleItemNumber is left
        /// out and Information is included in its place. Each one is wrapped in a new
        /// RelatedSavvyHelpTarget, and a fresh list comes back on every access, so edits to a
        /// returned list are lost.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets 
            => new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.DirectCostScheduleResourceDescription, SavvyHelpTarget.DirectCostScheduleResourceUnit, SavvyHelpTarget.DirectCostScheduleResourceRate, SavvyHelpTarget.DirectCostScheduleResourceType, SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
                SavvyHelpTarget.DirectCostScheduleEstimatedRate, SavvyHelpTarget.DirectCostScheduleEstimateRepresents, SavvyHelpTarget.DirectCostScheduleDescription, SavvyHelpTarget.DirectCostScheduleExcluded, SavvyHelpTarget.DirectCostScheduleFormula,
                SavvyHelpTarget.DirectCostScheduleInformation, SavvyHelpTarget.DirectCostScheduleItemState, SavvyHelpTarget.DirectCostScheduleItemType, SavvyHelpTarget.DirectCostScheduleLineNumber, SavvyHelpTarget.DirectCostScheduleParentLineNumber,
                SavvyHelpTarget.DirectCostScheduleProvisionalSum, SavvyHelpTarget.DirectCostScheduleResourceName, SavvyHelpTarget.DirectCostScheduleUnit, SavvyHelpTarget.DirectCostScheduleAnticipatedTotal, SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
                SavvyHelpTarget.DirectCostScheduleWindow
            }
            .Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// The parent is a new wrapper around the window target, which also appears in the related
        /// list above.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";
    }
}
