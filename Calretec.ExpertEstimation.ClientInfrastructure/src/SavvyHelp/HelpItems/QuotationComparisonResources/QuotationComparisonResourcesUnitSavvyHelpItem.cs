/*
 * Supplies the help entry for the unit grid column in the quotation comparison resources area
 * through ISavvyHelpItem. The content is read from QuotationComparisonResourcesSavvyDescriptions,
 * the target, element type and area are constant, and the title and related targets are derived
 * from them on each read without stored state.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesUnitSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return QuotationComparisonResourcesSavvyDescriptions.Unit; }
        }

        public SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.QuotationComparisonResourcesUnit; }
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
            // Produces text of the form "target description element type description:", so it
            // depends on Target and ElementType returning the values above.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Lists the fourteen other targets of the area and omits the unit target, so
                // description is followed directly by base rate. Each read builds a new list, so a
                // caller that changes its copy does not affect other readers.
                List<SavvyHelpTarget> relatedTargetsEnums = new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.QuotationComparisonResourcesOrderNumber,
                    SavvyHelpTarget.QuotationComparisonResourcesResourceName,
                    SavvyHelpTarget.QuotationComparisonResourcesTypeCategory,
                    SavvyHelpTarget.QuotationComparisonResourcesDescription,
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
                // Wraps each target in a RelatedSavvyHelpTarget and keeps the list order.
                return relatedTargetsEnums.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            // The same page name is used by every resource column item in this area.
            get { return @"Quotation_Comparisons_-_Resource.htm"; }
        }
    }
}
