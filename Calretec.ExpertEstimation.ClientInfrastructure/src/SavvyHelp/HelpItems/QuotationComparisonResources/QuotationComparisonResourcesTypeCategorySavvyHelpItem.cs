/*
 * Supplies the help entry for the type category grid column in the quotation comparison resources
 * area through ISavvyHelpItem. The content string comes from
 * QuotationComparisonResourcesSavvyDescriptions, while the target, element type and area are
 * constants. The title and related targets are derived from these constants each time they are
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesTypeCategorySavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return QuotationComparisonResourcesSavvyDescriptions.TypeCategory; }
        }

        public SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.QuotationComparisonResourcesTypeCategory; }
        }

        public SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public SavvyHelpArea Area
        {
            get { return SavvyHelpArea.QuotationComparisonResources; }
        }

        public string Title
        {
            // Combines the target and element type descriptions with a space and a trailing colon.
            // Because it reads those two properties, changing either one also changes the title.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Gives the fourteen other targets of the area and omits the type category target
                // itself. Resource name is followed directly by description. A new list is made on
                // every read, so edits to a returned list do not carry over to later reads.
                List<SavvyHelpTarget> relatedTargetsEnums = new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.QuotationComparisonResourcesOrderNumber,
                    SavvyHelpTarget.QuotationComparisonResourcesResourceName,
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
                };
                // Maps each enum value to a RelatedSavvyHelpTarget in the order given.
                return relatedTargetsEnums.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            // Shared with the other resource column items, so each of them leads to the same help
            // page.
            get { return @"Quotation_Comparisons_-_Resource.htm"; }
        }
    }
}
