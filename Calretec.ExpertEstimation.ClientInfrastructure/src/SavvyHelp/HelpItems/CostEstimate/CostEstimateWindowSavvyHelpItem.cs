/*
 * Supplies the help entry for the cost estimate window itself rather than a single column, again
 * as fixed ISavvyHelpItem values that are recomputed on each read. Its related targets reach every
 * grid column plus drag-and-drop, so it links out to all of the column entries.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CostEstimate
{
    public class CostEstimateWindowSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of IHelpItem

        public string Content => CostEstimateSavvyDescriptions.Window;

        public SavvyHelpTarget Target => SavvyHelpTarget.CostEstimateWindow;

        /// <summary>
        /// Window rather than GridColumn, so the heading built below ends with the window element's
        /// description.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;

        public SavvyHelpArea Area => SavvyHelpArea.CostEstimate;

        /// <summary>
        /// The heading is the window target's description, a space, the window element type's
        /// description and a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Twelve related targets: all eleven cost-estimate columns plus DragAndDrop, and not the
        /// window target itself; the trailing comma is allowed in a collection initializer, and
        /// each read returns a newly built list in this order.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
        {
            SavvyHelpTarget.CostEstimateLineNumber,
            SavvyHelpTarget.CostEstimateDescription,
            SavvyHelpTarget.CostEstimateFormula,
            SavvyHelpTarget.CostEstimateResourceName,
            SavvyHelpTarget.CostEstimateResourceRate,
            SavvyHelpTarget.CostEstimateQuantity,
            SavvyHelpTarget.CostEstimateUnit,
            SavvyHelpTarget.CostEstimateResourceDescription,
            SavvyHelpTarget.CostEstimateResourceType,
            SavvyHelpTarget.CostEstimateTotal,
            SavvyHelpTarget.CostEstimateContributionRate,
            SavvyHelpTarget.DragAndDrop,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// The same page that the window's own help content describes.
        /// </summary>
        public string HelpFilePage => "Cost_Estimate_Window.htm";

        #endregion Implementation of IHelpItem
    }
}
