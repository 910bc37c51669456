/*
 * Defines the help entry for the description grid column of the direct cost schedule. It returns
 * fixed identifiers plus a derived title, a related-target list, a parent entry and a help page.
 * Nothing is cached: each property builds or looks up its value when read.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
    public class DirectCostScheduleDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => DirectCostScheduleSavvyDescriptions.Description;

        public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleDescription;

        /// <summary>
        /// GridColumn here, and its description supplies the second half of Title.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists 21 targets, ending with the two anticipated ones and then the window. The Select
        /// step wraps each target in listed order, and every read returns a separate list.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.DirectCostScheduleResourceDescription,
                SavvyHelpTarget.DirectCostScheduleResourceUnit,
                SavvyHelpTarget.DirectCostScheduleResourceRate,
                SavvyHelpTarget.DirectCostScheduleResourceType,
                SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
                SavvyHelpTarget.DirectCostScheduleEstimatedRate,
                SavvyHelpTarget.DirectCostScheduleEstimateRepresents,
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
                SavvyHelpTarget.DirectCostScheduleWindow,
            }
                .Select(t => new RelatedSavvyHelpTarget(t))
                .ToList();

        /// <summary>
        /// The window target serves as parent, linking this column's help to the window-level
        /// entry.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);

        /// <summary>
        /// This is the same page the anticipated-rate and anticipated-total items return.
        /// </summary>
        public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";
    }
}
