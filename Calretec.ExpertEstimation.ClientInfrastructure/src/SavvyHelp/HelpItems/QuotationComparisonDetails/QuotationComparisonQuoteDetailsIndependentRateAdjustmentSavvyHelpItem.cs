/*
 * Defines the help entry for the order number grid column in the quotation comparison quote
 * details area by returning fixed values through the ISavvyHelpItem properties. Every property is
 * expression-bodied, so each read recomputes its value and nothing is stored. Title is built from
 * the Target and ElementType descriptions, and RelatedHelpTargets wraps a hard-coded enum list, so
 * members can be read in any order.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
    public class QuotationComparisonQuoteDetailsIndependentRateAdjustmentSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.IndependentRateAdjustment;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentRateAdjustment;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

        /// <summary>
        /// Joins the target and element type description strings with a space and appends a colon,
        /// so descriptions A and B give "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Names 23 sibling targets from the same area, including the Window target, and leaves out
        /// this item's own IndependentRateAdjustment target. Each one is wrapped in a
        /// RelatedSavvyHelpTarget in the listed order, and a fresh list is built on every read, so
        /// a caller's edits to it are lost on the next read.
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
            SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentCostEstimateValue,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpTotal,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpRate,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsComments,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// Same page name as the order number, percentage allocated and quote quantity factor
        /// items, so all four open one shared help page.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
    }
}
