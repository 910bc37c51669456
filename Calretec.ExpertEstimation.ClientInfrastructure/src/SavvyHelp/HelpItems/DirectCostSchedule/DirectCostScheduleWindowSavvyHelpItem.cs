/*
 * Supplies the help entry for the direct cost schedule window as a whole rather than for one
 * column, so ElementType is Window and Area is DirectCostSchedule. Its getters return constants or
 * values derived from them, with Content read from DirectCostScheduleSavvyDescriptions.Window and
 * Title built from Target and ElementType in the same way as the cost estimate column entries.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
   public class DirectCostScheduleWindowSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return DirectCostScheduleSavvyDescriptions.Window;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.DirectCostScheduleWindow;
            }
        }

        public SavvyHelpElementType ElementType
        {
            get
            {
                return SavvyHelpElementType.Window;
            }
        }

        public SavvyHelpArea Area
        {
            get
            {
                return SavvyHelpArea.DirectCostSchedule;
            }
        }

        /// <summary>
        /// With ElementType Window, the second part of the heading is the window element type's
        /// description rather than a grid column's.
        /// </summary>
        public string Title
        {
            get
            {
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }

        /// <summary>
        /// Returns a new list on each read, pointing to 23 targets: the schedule's columns plus
        /// DragAndDrop, the one entry without the DirectCostSchedule prefix; the window's own
        /// target is not listed.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.DirectCostScheduleResourceDescription,
                    SavvyHelpTarget.DirectCostScheduleResourceUnit,
                    SavvyHelpTarget.DirectCostScheduleResourceRate,
                    SavvyHelpTarget.DirectCostScheduleResourceType,
                    SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
                    SavvyHelpTarget.DirectCostScheduleEstimatedRate,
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
                    SavvyHelpTarget.DirectCostScheduleQuantity,
                    SavvyHelpTarget.DirectCostScheduleResourceName,
                    SavvyHelpTarget.DirectCostScheduleUnit,
                    SavvyHelpTarget.DirectCostScheduleAnticipatedTotal,
                    SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
                    SavvyHelpTarget.DragAndDrop
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <summary>
        /// This page name differs from the one used by the cost estimate items.
        /// </summary>
        public string HelpFilePage
        {
            get
            {
                return "Direct_Cost_Schedule_Window.htm";
            }
        }

        /// <summary>
        /// KnowledgeBaseCode is a fixed string written in expression-bodied form; the cost estimate
        /// items do not declare this member.
        /// </summary>
        public string KnowledgeBaseCode => "3E9";
    }
}
