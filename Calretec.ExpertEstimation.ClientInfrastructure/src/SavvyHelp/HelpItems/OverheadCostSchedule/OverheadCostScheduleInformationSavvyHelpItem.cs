/*
 * Supplies the help entry for the Information grid column of the overhead cost schedule, as fixed
 * values that code using ISavvyHelpItem reads for help text, title, related entries, parent entry
 * and help page. Every member is an expression-bodied property, so the class stores nothing, each
 * read rebuilds its value, and no call order matters.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule
{
    public class OverheadCostScheduleInformationSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => OverheadCostScheduleSavvyDescriptions.Information;
        public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleInformation;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;
        /// <summary>
        /// Joins the text GetDescription returns for Target and for ElementType with a space and
        /// ends it with a colon; if those were "Information" and "Grid Column", the title would
        /// read "Information Grid Column:".
        /// </summary>
        public string Title => $@"{Target.GetDescription()} {ElementType.GetDescription()}:";
        /// <summary>
        /// Wraps each listed target in a RelatedSavvyHelpTarget, keeping list order. This item's
        /// own Information target is left out. Each read allocates a fresh list, so changes a
        /// caller makes to it do not reach the next read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
            {
            SavvyHelpTarget.OverheadCostScheduleResourceDescription,
            SavvyHelpTarget.OverheadCostScheduleResourceUnit,
            SavvyHelpTarget.OverheadCostScheduleResourceRate,
            SavvyHelpTarget.OverheadCostScheduleResourceType,
            SavvyHelpTarget.OverheadCostScheduleLineNumber,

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
            SavvyHelpTarget.OverheadCostScheduleWindow
        }
        .Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// The window target is also the last entry of the related list, so it shows up both as
        /// parent and as a link.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);

        /// <summary>
        /// Only a page file name with no folder is returned; locating it is left to the caller.
        /// </summary>
        public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
    }
}
