/*
 * Supplies the help entry for the description grid column in the quotation comparison resources
 * area through ISavvyHelpItem. Content, target, element type and area are fixed values. The title
 * and the related-target list are built fresh each time they are read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonResourcesSavvyDescriptions.Description;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonResourcesDescription;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonResources;

        /// <summary>
        /// Builds the heading from the "{0} {1}:" pattern, with the target's description first and
        /// the element type's description second.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Names 14 related targets: every column of the grid except description, and then the
        /// window. Any change to the grid's columns has to be copied into this list and into the
        /// matching lists of the sibling items.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.QuotationComparisonResourcesOrderNumber,
            SavvyHelpTarget.QuotationComparisonResourcesResourceName,
            SavvyHelpTarget.QuotationComparisonResourcesTypeCategory,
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
        /// This page name is the same in every item of this grid.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Resource.htm";
    }
}
