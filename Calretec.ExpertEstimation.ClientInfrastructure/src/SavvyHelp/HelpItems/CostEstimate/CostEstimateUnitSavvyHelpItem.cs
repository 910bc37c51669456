/*
 * Supplies the help entry for the unit grid column of the cost estimate area as fixed
 * ISavvyHelpItem values. Every member is an expression-bodied property, so nothing is stored and
 * each read rebuilds its result, the related list included.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CostEstimate
{
    public class CostEstimateUnitSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of IHelpItem

        public string Content => CostEstimateSavvyDescriptions.Unit;

        public SavvyHelpTarget Target => SavvyHelpTarget.CostEstimateUnit;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.CostEstimate;

        /// <summary>
        /// Places the target's description, a space and the grid column's description before a
        /// trailing colon to form the heading.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Holds the eleven other cost-estimate targets, the window included and Unit excluded,
        /// wrapped in listed order; since each read yields a new list, modifying it leaves later
        /// reads unchanged.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
        {
            SavvyHelpTarget.CostEstimateLineNumber,
            SavvyHelpTarget.CostEstimateDescription,
            SavvyHelpTarget.CostEstimateFormula,
            SavvyHelpTarget.CostEstimateResourceName,
            SavvyHelpTarget.CostEstimateResourceRate,
            SavvyHelpTarget.CostEstimateQuantity,
            SavvyHelpTarget.CostEstimateResourceDescription,
            SavvyHelpTarget.CostEstimateResourceType,
            SavvyHelpTarget.CostEstimateTotal,
            SavvyHelpTarget.CostEstimateContributionRate,
            SavvyHelpTarget.CostEstimateWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// Refers to the window's help page instead of a page for this column.
        /// </summary>
        public string HelpFilePage => "Cost_Estimate_Window.htm";

        #endregion Implementation of IHelpItem
    }
}
