/*
 * Supplies the help entry for the resource type grid column of the cost estimate area as fixed
 * ISavvyHelpItem values. Because every member is an expression-bodied property, the class holds no
 * state and any instance answers identically.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CostEstimate
{
    public class CostEstimateResourceTypeSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of IHelpItem

        public string Content => CostEstimateSavvyDescriptions.ResourceType;

        public SavvyHelpTarget Target => SavvyHelpTarget.CostEstimateResourceType;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.CostEstimate;

        /// <summary>
        /// Builds the heading from the target's and element type's descriptions, separated by a
        /// space and followed by a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists every other cost-estimate column and the window, eleven in all, leaving out
        /// ResourceType; each target is wrapped in RelatedSavvyHelpTarget in the order written, and
        /// each access creates a new list, so editing it affects no other caller.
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
            SavvyHelpTarget.CostEstimateTotal,
            SavvyHelpTarget.CostEstimateContributionRate,
            SavvyHelpTarget.CostEstimateWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// Uses the window's help page, so this column has no page of its own.
        /// </summary>
        public string HelpFilePage => "Cost_Estimate_Window.htm";

        #endregion Implementation of IHelpItem
    }
}
