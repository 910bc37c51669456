/*
 * Describes the estimated-rate grid column of the direct cost schedule through ISavvyHelpItem.
 * Every member is an expression-bodied getter that computes its value on each read, so the class
 * holds no state. The text, title and links say what the help shows. Area, ParentHelpTarget and
 * HelpFilePage tie the item to the schedule window and its page.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleEstimatedRateSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Text is read from DirectCostScheduleSavvyDescriptions, which the other items of this
        /// area also use.
        /// </summary>
        public string Content => DirectCostScheduleSavvyDescriptions.EstimatedRate;

        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleEstimatedRate;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;

        /// <summary>
        /// The title is the description of Target, a space, the description of ElementType and a
        /// colon, filled into the {0} {1}: pattern.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Each read creates a new list of 21 RelatedSavvyHelpTarget objects in the order written
        /// here, so editing the returned list changes nothing for later readers.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.DirectCostScheduleResourceDescription,
            SavvyHelpTarget.DirectCostScheduleResourceUnit,
            SavvyHelpTarget.DirectCostScheduleResourceRate,
            SavvyHelpTarget.DirectCostScheduleResourceType,
            SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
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
        /// A new wrapper around the window target is made on each read.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);

        /// <summary>
        /// The same page name is returned by the other items shown for this window.
        /// </summary>
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";

    }
}
