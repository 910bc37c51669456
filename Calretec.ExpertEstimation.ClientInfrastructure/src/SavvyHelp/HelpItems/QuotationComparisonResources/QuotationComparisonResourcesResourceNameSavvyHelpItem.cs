/*
 * Supplies the help entry for the resource name grid column in the quotation comparison resources
 * area through ISavvyHelpItem. The content comes from
 * QuotationComparisonResourcesSavvyDescriptions, the title is derived from the fixed target and
 * element type, and all values are recomputed on each read with no shared state.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesResourceNameSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return QuotationComparisonResourcesSavvyDescriptions.ResourceName; }
        }

        public SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.QuotationComparisonResourcesResourceName; }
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
            // Formats the title as the target description, a space, the element type description
            // and a colon. It changes whenever Target or ElementType returns a different value.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Holds the fourteen other targets of this area, including rate adjustment, and
                // leaves out the resource name target itself. The list is rebuilt on every get, so
                // changes a caller makes to one result are not seen by the next.
                List<SavvyHelpTarget> relatedTargetsEnums = new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.QuotationComparisonResourcesOrderNumber,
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
                };
                // Turns each enum value into a RelatedSavvyHelpTarget in listed order.
                return relatedTargetsEnums.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            // This is the same page name the other resource column items return, so all of them
            // open one shared help page.
            get { return @"Quotation_Comparisons_-_Resource.htm"; }
        }
    }
}
