/*
 * Supplies the help entry for the quoted quantity value in project grid column in the quotation
 * comparison resources area through ISavvyHelpItem. The class is stateless and expression-bodied,
 * so each property returns a value built when it is read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesQuotedQuantityValueInProjectSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonResourcesSavvyDescriptions.QuotedQuantityValueInProject;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantityValueInProject;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonResources;

        /// <summary>
        /// Fills "{0} {1}:" with the target's description followed by the element type's
        /// description, so the heading changes with those enum descriptions.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists the 14 other targets of the grid, with quoted quantity value in project left out
        /// and the window last. Each access produces a separate list of RelatedSavvyHelpTarget
        /// objects in the order written here.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.QuotationComparisonResourcesOrderNumber,
            SavvyHelpTarget.QuotationComparisonResourcesResourceName,
            SavvyHelpTarget.QuotationComparisonResourcesTypeCategory,
            SavvyHelpTarget.QuotationComparisonResourcesDescription,
            SavvyHelpTarget.QuotationComparisonResourcesUnit,
            SavvyHelpTarget.QuotationComparisonResourcesBaseRate,
            SavvyHelpTarget.QuotationComparisonResourcesAppliedFactor,
            SavvyHelpTarget.QuotationComparisonResourcesTaxImpost,
            SavvyHelpTarget.QuotationComparisonResourcesRateAdjustment,
            SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantity,
            SavvyHelpTarget.QuotationComparisonResourcesUseInProject,
            SavvyHelpTarget.QuotationComparisonResourcesCalculatedRate,
            SavvyHelpTarget.QuotationComparisonResourcesValueInProject,
            SavvyHelpTarget.QuotationComparisonResourcesWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// Every item of this grid returns the same page name, so a change here should be matched
        /// in the sibling items.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Resource.htm";
    }
}
