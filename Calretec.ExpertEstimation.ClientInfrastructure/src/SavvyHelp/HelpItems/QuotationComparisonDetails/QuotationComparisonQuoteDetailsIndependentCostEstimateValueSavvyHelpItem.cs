/*
 * Provides the help entry for the independent cost estimate value column of the quotation
 * comparison quote details grid. Each member is an expression-bodied property returning a constant
 * or a value derived from constants, so the item carries no state. Title is formatted from the
 * descriptions of Target and ElementType, and RelatedHelpTargets turns a fixed list of sibling
 * columns into new wrapper objects each time it is read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
    public class QuotationComparisonQuoteDetailsIndependentCostEstimateValueSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Reads the column text from the descriptions class that the other quote details items
        /// also use.
        /// </summary>
        public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.IndependentCostEstimateValue;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentCostEstimateValue;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

        /// <summary>
        /// The heading is the target description, a space, the element type description and a
        /// colon, all recomputed per read.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Omits only this item's own target and keeps the remaining 23 columns in the same
        /// sequence as the other items, so related links appear in grid order. The whole list is
        /// rebuilt on every access, so no caller can change the one used by another.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.QuotationComparisonQuoteDetailsOrderNumber,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceName,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceDescription,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsUnit,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsQuoteQuantity,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRate,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsCurrencyCode,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsFactor,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsTaxImpost,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsQuotersFactor,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsQuoteQuantityFactor,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsFactoredQuantity,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsEffectiveFactor,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRateAdjustment,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsCalculatedRate,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsTotal,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsPercentageAllocated,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpTotal,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentRateAdjustment,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpRate,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsComments,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// Shares the quotation page with the other quote details items.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
    }
}
