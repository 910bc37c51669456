/*
 * Describes the help topic for the quoter's factor column in the quote details grid of quotation
 * comparisons. The area, element type and help page are the same as those of the sibling column
 * items, so these entries group together. The content is read from the shared description text,
 * and the title is put together from enum descriptions each time it is read.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
    public class QuotationComparisonQuoteDetailsQuotersFactorSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The description member is named QuoterFactor, while the target below is QuotersFactor.
        /// Both names must stay as they are for this item to resolve.
        /// </summary>
        public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.QuoterFactor;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsQuotersFactor;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

        /// <summary>
        /// The format string places the target's description, a space, and the element type's
        /// description, then a colon. Because it is evaluated on every access, nothing is cached
        /// here.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Names every sibling column of the quote details grid except QuotersFactor, from the
        /// order number through to the window entry. Each is wrapped in RelatedSavvyHelpTarget, and
        /// a fresh list is allocated per read, so changes a caller makes are not seen by anyone
        /// else.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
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
            SavvyHelpTarget.QuotationComparisonQuoteDetailsQuoteQuantityFactor,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsFactoredQuantity,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsEffectiveFactor,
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
        /// Shared with the other quote details column items, so following help from any of these
        /// columns lands on the same page.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
    }
}
