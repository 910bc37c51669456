/*
 * Supplies the help entry for the total grid column of the cost estimate area through fixed
 * ISavvyHelpItem values. Each property is recomputed when read, so the class keeps no state
 * between calls.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CostEstimate
{
    public class CostEstimateTotalSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of IHelpItem

        public string Content => CostEstimateSavvyDescriptions.Total;

        public SavvyHelpTarget Target => SavvyHelpTarget.CostEstimateTotal;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.CostEstimate;

        /// <summary>
        /// The heading is the target's description, a space, the grid column's description and a
        /// colon, taken from the two enum values above.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Eleven related targets covering the other cost-estimate columns and the window, with
        /// Total itself left out; the order written here is kept, and a new list is built on every
        /// access, so caller changes never persist.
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
            SavvyHelpTarget.CostEstimateContributionRate,
            SavvyHelpTarget.CostEstimateWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// Shares the cost estimate window's help page instead of having a page for this column.
        /// </summary>
        public string HelpFilePage => "Cost_Estimate_Window.htm";

        #endregion Implementation of IHelpItem
    }
}
