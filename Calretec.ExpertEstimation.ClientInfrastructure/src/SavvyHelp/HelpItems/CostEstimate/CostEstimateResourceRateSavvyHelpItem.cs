/*
 * Supplies the help entry for the resource rate grid column of the cost estimate area, returning
 * fixed values through ISavvyHelpItem. No property caches anything; each one is recomputed on
 * every access.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CostEstimate
{
    public class CostEstimateResourceRateSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of IHelpItem

        public string Content => CostEstimateSavvyDescriptions.ResourceRate;

        public SavvyHelpTarget Target => SavvyHelpTarget.CostEstimateResourceRate;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.CostEstimate;

        /// <summary>
        /// With ElementType fixed at GridColumn, the heading is the target's description, a space,
        /// the grid column's description and a closing colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Eleven related targets: the other cost-estimate columns plus the window, with
        /// ResourceRate itself absent; Select keeps the listed order, and a fresh list is returned
        /// on each read, so changes made by one caller never reach another.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
        {
            SavvyHelpTarget.CostEstimateLineNumber,
            SavvyHelpTarget.CostEstimateDescription,
            SavvyHelpTarget.CostEstimateFormula,
            SavvyHelpTarget.CostEstimateResourceName,
            SavvyHelpTarget.CostEstimateQuantity,
            SavvyHelpTarget.CostEstimateUnit,
            SavvyHelpTarget.CostEstimateResourceDescription,
            SavvyHelpTarget.CostEstimateResourceType,
            SavvyHelpTarget.CostEstimateTotal,
            SavvyHelpTarget.CostEstimateContributionRate,
            SavvyHelpTarget.CostEstimateWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// Points at the cost estimate window's page rather than a page for this column alone.
        /// </summary>
        public string HelpFilePage => "Cost_Estimate_Window.htm";

        #endregion Implementation of IHelpItem
    }
}
