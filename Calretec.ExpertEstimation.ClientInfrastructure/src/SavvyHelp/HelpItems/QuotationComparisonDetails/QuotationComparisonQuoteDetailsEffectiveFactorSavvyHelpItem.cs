/*
 * Describes one grid column of the quotation comparison quote details screen as an ISavvyHelpItem,
 * pairing help text with its target, element type, area, title, linked targets and help page.
 * Every member is an expression-bodied property, so nothing is stored and each read recomputes the
 * value. Title and RelatedHelpTargets build new objects on every access, so a caller that changes
 * the returned list changes only its own copy.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
    public class QuotationComparisonQuoteDetailsEffectiveFactorSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.EffectiveFactor;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsEffectiveFactor;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

        /// <summary>
        /// Fills the placeholders with the description of Target and then the description of
        /// ElementType, giving the target text, one space, the element type text and a trailing
        /// colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Holds the 23 other columns of the same grid, leaving out this item's own target, and
        /// wraps each one in a RelatedSavvyHelpTarget. The list is rebuilt on every read, and the
        /// same column sequence appears in the other three items, so adding a column means editing
        /// each literal.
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
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRateAdjustment,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsCalculatedRate,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsTotal,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsPercentageAllocated,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentCostEstimateValue,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpTotal,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentRateAdjustment,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpRate,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsComments,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// All four items point at this one page, so these columns share a single help topic.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
    }
}
