/*
 * Supplies the help entry for the estimate-represents grid column of the overhead cost schedule
 * window. Every property is get-only and returns fixed values, so an instance holds no state and
 * its members can be read in any order. Content and Title give the text shown, Target, ElementType
 * and Area place the entry, the related list and parent lead to neighbouring entries, and
 * HelpFilePage names the page to open.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

#endregion

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule
{
    public class OverheadCostScheduleEstimateRepresentsHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The wording comes from the shared descriptions holder, so edit it there rather than
        /// here.
        /// </summary>
        public string Content => OverheadCostScheduleSavvyDescriptions.EstimateRepresents;

        public SavvyHelpTarget Target => SavvyHelpTarget.OverheadCostScheduleEstimateRepresents;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.OverheadCostSchedule;

        /// <summary>
        /// Recomputed on each read from Target and ElementType: their descriptions are joined by a
        /// space and followed by a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// A fresh list is built on every read, so a caller that edits it does not change later
        /// results; Select keeps the order written below.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.OverheadCostScheduleResourceDescription,
            SavvyHelpTarget.OverheadCostScheduleResourceUnit,
            SavvyHelpTarget.OverheadCostScheduleResourceRate,
            SavvyHelpTarget.OverheadCostScheduleResourceType,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
            SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
            SavvyHelpTarget.OverheadCostScheduleLineNumber,
            SavvyHelpTarget.OverheadCostScheduleInformation,
            SavvyHelpTarget.OverheadCostScheduleItemNumber,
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
            SavvyHelpTarget.OverheadCostScheduleWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);

        /// <summary>
        /// This is the same page name used by the other overhead cost schedule column entries.
        /// </summary>
        public string HelpFilePage => "Overhead_Cost_Schedule_Window.htm";
    }
}
