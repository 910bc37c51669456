/*
 * Supplies the help entry for the resource name grid column in the cost estimate area as constant
 * values behind ISavvyHelpItem. Each property is expression-bodied, so nothing is stored and every
 * read rebuilds its value, the related-targets list included.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CostEstimate
{
    public class CostEstimateResourceNameSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of IHelpItem

        public string Content => CostEstimateSavvyDescriptions.ResourceName;

        public SavvyHelpTarget Target => SavvyHelpTarget.CostEstimateResourceName;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.CostEstimate;

        /// <summary>
        /// Joins the target's description, a space and the element type's description, then appends
        /// a colon, so the heading changes if either enum's description changes.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Names the other ten cost-estimate columns and the window, but not ResourceName itself,
        /// each wrapped in RelatedSavvyHelpTarget in the written order; every read builds a new
        /// list, so a caller editing it affects no one else.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
        {
            SavvyHelpTarget.CostEstimateLineNumber,
            SavvyHelpTarget.CostEstimateDescription,
            SavvyHelpTarget.CostEstimateFormula,
            SavvyHelpTarget.CostEstimateResourceRate,
            SavvyHelpTarget.CostEstimateQuantity,
            SavvyHelpTarget.CostEstimateUnit,
            SavvyHelpTarget.CostEstimateResourceDescription,
            SavvyHelpTarget.CostEstimateResourceType,
            SavvyHelpTarget.CostEstimateTotal,
            SavvyHelpTarget.CostEstimateContributionRate,
            SavvyHelpTarget.CostEstimateWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Cost_Estimate_Window.htm";

        #endregion Implementation of IHelpItem
    }
}
