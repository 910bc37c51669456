/*
 * Supplies the help entry for the order number grid column in the quotation comparison resources
 * area through ISavvyHelpItem. The content comes from a shared descriptions class. The title and
 * the related links are derived on each read, with no cached state.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesOrderNumberSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonResourcesSavvyDescriptions.OrderNumber;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonResourcesOrderNumber;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonResources;

        /// <summary>
        /// Joins the two enum descriptions, the target first and then the element type, into the
        /// "{0} {1}:" pattern.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Because order number is the target here, the list begins at resource name. It holds 14
        /// entries, each wrapped in RelatedSavvyHelpTarget, and a new list comes back on every
        /// access.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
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
            SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantityValueInProject,
            SavvyHelpTarget.QuotationComparisonResourcesWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// This is the help page shared by the items of this grid.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Resource.htm";
    }
}
