/*
 * Supplies the help-panel entry for the drag-and-drop action in the Home area. It points to its
 * own help page rather than a window page. Its related targets are windows rather than grid
 * columns.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.Home
{
    public class DragAndDropSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => HomeSavvyDescriptions.DragAndDrop;
        public SavvyHelpTarget Target => SavvyHelpTarget.DragAndDrop;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Action;
        public SavvyHelpArea Area => SavvyHelpArea.Home;
        /// <summary>
        /// Uses only the target's description, with no element-type text and no colon, unlike the
        /// grid-column titles.
        /// </summary>
        public string Title => "{0}".FormatWith(Target.GetDescription());

        /// <summary>
        /// Names five windows, each wrapped in a new RelatedSavvyHelpTarget. The list is rebuilt
        /// every time the property is read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.DirectCostScheduleWindow,
            SavvyHelpTarget.OverheadCostScheduleWindow,
            SavvyHelpTarget.CostEstimateWindow,
            SavvyHelpTarget.ResourceExplorerWindow,
            SavvyHelpTarget.QuotationComparisonsWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Drag_and_Drop.htm";
    }
}
