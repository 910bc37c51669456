/*
 * Supplies the help entry for the quoted quantity grid column in the quotation comparison
 * resources area through ISavvyHelpItem. Its fixed target, element type and area feed a composed
 * title. The related-target list links to the other columns of the grid and to the window.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesQuotedQuantitySavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonResourcesSavvyDescriptions.QuotedQuantity;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantity;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonResources;

        /// <summary>
        /// Heading text is the target description and the element type description placed in "{0}
        /// {1}:", in that order.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Leaves out quoted quantity itself and keeps the other 13 columns plus the window, 14
        /// entries in all. The list is rebuilt and rewrapped in RelatedSavvyHelpTarget on each
        /// read.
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
            SavvyHelpTarget.QuotationComparisonResourcesUseInProject,
            SavvyHelpTarget.QuotationComparisonResourcesCalculatedRate,
            SavvyHelpTarget.QuotationComparisonResourcesValueInProject,
            SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantityValueInProject,
            SavvyHelpTarget.QuotationComparisonResourcesWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// This page is also used by the other items of this grid.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Resource.htm";
    }
}
