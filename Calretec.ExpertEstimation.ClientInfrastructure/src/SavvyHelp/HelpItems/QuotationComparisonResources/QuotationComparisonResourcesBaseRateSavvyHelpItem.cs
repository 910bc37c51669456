/*
 * Supplies the help entry for the base rate grid column in the quotation comparison resources area
 * through ISavvyHelpItem. Every property is expression-bodied, so the class keeps no state and
 * each value is worked out on read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources
{
    public class QuotationComparisonResourcesBaseRateSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonResourcesSavvyDescriptions.BaseRate;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonResourcesBaseRate;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonResources;

        /// <summary>
        /// Fills "{0} {1}:" with the target's description and then the element type's description,
        /// so the heading changes whenever either enum description changes.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists 14 targets, namely every other column of this grid plus the window, leaving out
        /// base rate itself. Each read wraps them in RelatedSavvyHelpTarget in the order written
        /// and returns a new list, so a caller that edits one copy never changes the next.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.QuotationComparisonResourcesOrderNumber,
            SavvyHelpTarget.QuotationComparisonResourcesResourceName,
            SavvyHelpTarget.QuotationComparisonResourcesTypeCategory,
            SavvyHelpTarget.QuotationComparisonResourcesDescription,
            SavvyHelpTarget.QuotationComparisonResourcesUnit,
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

        public string HelpFilePage => "Quotation_Comparisons_-_Resource.htm";
    }
}
