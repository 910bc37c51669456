/*
 * Supplies the help entry for one grid column in the quotation comparison resources area through
 * the ISavvyHelpItem members. The target, element type and area are fixed values, the content text
 * is read from QuotationComparisonResourcesSavvyDescriptions, and the title is composed from the
 * target and element type descriptions. Every getter works its value out on each read and keeps no
 * state, so calls can come in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesRateAdjustmentSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return QuotationComparisonResourcesSavvyDescriptions.RateAdjustment; }
        }

        public SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.QuotationComparisonResourcesRateAdjustment; }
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
            // Builds the title from the two descriptions in order, separated by a space and ending
            // in a colon. Because it reads Target and ElementType, changing either of them also
            // changes the title.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Lists the fourteen other targets of this area and leaves out this item's own
                // rate adjustment target. A new list is built on every read, so a caller that
                // edits the result does not change what later reads return.
                List<SavvyHelpTarget> relatedTargetsEnums = new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.QuotationComparisonResourcesOrderNumber,
                    SavvyHelpTarget.QuotationComparisonResourcesResourceName,
                    SavvyHelpTarget.QuotationComparisonResourcesTypeCategory,
                    SavvyHelpTarget.QuotationComparisonResourcesDescription,
                    SavvyHelpTarget.QuotationComparisonResourcesUnit,
                    SavvyHelpTarget.QuotationComparisonResourcesBaseRate,
                    SavvyHelpTarget.QuotationComparisonResourcesAppliedFactor,
                    SavvyHelpTarget.QuotationComparisonResourcesTaxImpost,
                    SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantity,
                    SavvyHelpTarget.QuotationComparisonResourcesUseInProject,
                    SavvyHelpTarget.QuotationComparisonResourcesCalculatedRate,
                    SavvyHelpTarget.QuotationComparisonResourcesValueInProject,
                    SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantityValueInProject,
                    SavvyHelpTarget.QuotationComparisonResourcesWindow
                };
                // Wraps each target in a RelatedSavvyHelpTarget and keeps the order written above.
                return relatedTargetsEnums.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            get { return @"Quotation_Comparisons_-_Resource.htm"; }
        }
    }
}
