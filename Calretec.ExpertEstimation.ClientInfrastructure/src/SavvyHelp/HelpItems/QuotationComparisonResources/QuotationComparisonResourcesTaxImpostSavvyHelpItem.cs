/*
 * Supplies the help entry for the tax impost grid column in the quotation comparison resources
 * area through ISavvyHelpItem. Fixed enum values give the target, element type and area, the
 * content is read from QuotationComparisonResourcesSavvyDescriptions, and the title and related
 * list are built fresh on every read from those values.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesTaxImpostSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return QuotationComparisonResourcesSavvyDescriptions.TaxImpost; }
        }

        public SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.QuotationComparisonResourcesTaxImpost; }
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
            // Puts the target description and the element type description into the pattern,
            // giving text of the form "A B:". Editing Target or ElementType therefore also changes
            // this title.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Names the fourteen other targets of this area, with rate adjustment after
                // applied factor, and leaves out the tax impost target itself. A fresh list is
                // created on each read, so no caller shares or alters another caller's copy.
                List<SavvyHelpTarget> relatedTargetsEnums = new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.QuotationComparisonResourcesOrderNumber,
                    SavvyHelpTarget.QuotationComparisonResourcesResourceName,
                    SavvyHelpTarget.QuotationComparisonResourcesTypeCategory,
                    SavvyHelpTarget.QuotationComparisonResourcesDescription,
                    SavvyHelpTarget.QuotationComparisonResourcesUnit,
                    SavvyHelpTarget.QuotationComparisonResourcesBaseRate,
                    SavvyHelpTarget.QuotationComparisonResourcesAppliedFactor,
                    SavvyHelpTarget.QuotationComparisonResourcesRateAdjustment,
                    SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantity,
                    SavvyHelpTarget.QuotationComparisonResourcesUseInProject,
                    SavvyHelpTarget.QuotationComparisonResourcesCalculatedRate,
                    SavvyHelpTarget.QuotationComparisonResourcesValueInProject,
                    SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantityValueInProject,
                    SavvyHelpTarget.QuotationComparisonResourcesWindow
                };
                // Wraps each target in a RelatedSavvyHelpTarget and keeps the listed order.
                return relatedTargetsEnums.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            // Every resource column item here returns the same page name, so all of them open one
            // shared help page.
            get { return @"Quotation_Comparisons_-_Resource.htm"; }
        }
    }
}
