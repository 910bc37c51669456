/*
 * Provides the help entry for the Overhead Cost Schedule window itself rather than for one of its
 * columns. Unlike the Managed Defines column entries, it reports a Window element type. Its
 * related targets point outward to the schedule's fields and to the drag-and-drop help.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule
{
    public class OverheadCostScheduleWindowSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Text comes from the Window member of OverheadCostScheduleSavvyDescriptions.
        /// </summary>
        public string Content => OverheadCostScheduleSavvyDescriptions.Window;

        public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleWindow;

        /// <summary>
        /// Because this is Window rather than GridColumn, the second word of the title comes from
        /// the window element type's description.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;

        public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;

        /// <summary>
        /// Joins the target and element type descriptions with a space and ends with a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Built again on each read. It holds twenty-one Overhead Cost Schedule targets followed by
        /// DragAndDrop, twenty-two entries in all, and each is wrapped in a RelatedSavvyHelpTarget.
        /// The window's own target is not among them.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.OverheadCostScheduleResourceDescription,
            SavvyHelpTarget.OverheadCostScheduleResourceUnit,
            SavvyHelpTarget.OverheadCostScheduleResourceRate,
            SavvyHelpTarget.OverheadCostScheduleResourceType,
            SavvyHelpTarget.OverheadCostScheduleLineNumber,
            SavvyHelpTarget.OverheadCostScheduleInformation,
            SavvyHelpTarget.OverheadCostScheduleItemNumber,
            SavvyHelpTarget.OverheadCostScheduleDescription,
            SavvyHelpTarget.OverheadCostScheduleQuantity,
            SavvyHelpTarget.OverheadCostScheduleUnit,
            SavvyHelpTarget.OverheadCostScheduleEstimatedRate,
            SavvyHelpTarget.OverheadCostScheduleEstimatedTotal,
            SavvyHelpTarget.OverheadCostScheduleEstimateRepresents,
            SavvyHelpTarget.OverheadCostScheduleFormula,
            SavvyHelpTarget.OverheadCostScheduleParentLineNumber,
            SavvyHelpTarget.OverheadCostScheduleItemState,
            SavvyHelpTarget.OverheadCostScheduleResourceName,
            SavvyHelpTarget.OverheadCostScheduleExcluded,
            SavvyHelpTarget.OverheadCostScheduleItemType,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
            SavvyHelpTarget.DragAndDrop,
        }
        .Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        /// <summary>
        /// This page differs from the Managed Defines page. It is a plain literal, so renaming the
        /// help file means editing it here.
        /// </summary>
        public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
    }
}
