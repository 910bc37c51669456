/*
 * Defines help items for four grid columns of a quotation comparison's quote details. Each
 * implements ISavvyHelpItem with fixed values: text from
 * QuotationComparisonQuoteDetailsSavvyDescriptions, its own target, the GridColumn element type,
 * the QuotationComparisonQuoteDetails area and one shared help page. The classes hold no state,
 * and every property is worked out again on each read. Title is built from the descriptions of
 * Target and ElementType, so changing either enum's description changes the heading. Each
 * related-target list names the area's other columns and its window in one shared order, leaves
 * out the item's own target, and wraps each entry in a new RelatedSavvyHelpTarget.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
    using Binding;
    using Enums.SavvyHelp;
    using Extensions;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Help item for the calculated rate column. Its related list is the shared order with
    /// CalculatedRate taken out, so RateAdjustment is followed directly by Total.
    /// </summary>
    public class QuotationComparisonQuoteDetailsCalculatedRateSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text comes from the descriptions class for this area, not from the target enum, so
        /// changing it does not change Title.
        /// </summary>
        public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.CalculatedRate;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsCalculatedRate;

        /// <summary>
        /// GridColumn is the same in all four classes here, so their titles differ only in the
        /// target part.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

        /// <summary>
        /// The first placeholder takes the target's description and the second takes the element
        /// type's. They are joined by a space and end with a colon, so each title reads as the
        /// column's name, then the element kind, then a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());

        /// <summary>
        /// Because the property is expression-bodied, each read builds a new list of 23 entries,
        /// and Select wraps each enum value in a fresh RelatedSavvyHelpTarget. Changes a caller
        /// makes to the returned list never reach later reads, but every read allocates again.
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
        /// All four column items and the quotation window item name this same page. Renaming the
        /// page means editing each class.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
    }

    /// <summary>
    /// Help item for the comments column. Its related list leaves out Comments, keeps
    /// CalculatedRate between RateAdjustment and Total, and runs from RolledUpRate straight to
    /// RateSource.
    /// </summary>
    public class QuotationComparisonQuoteDetailsCommentsSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.Comments;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsComments;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

        public string Title => "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());

        /// <summary>
        /// The list holds the same 23-entry order as the other column items, with only the item's
        /// own target missing. Keep this order when adding or removing a column, so each list stays
        /// in step with the others.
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
            SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentRateAdjustment,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpRate,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
    }

    /// <summary>
    /// Help item for the currency column. Content reads the descriptions member named Currency
    /// while Target is CurrencyCode, so the body text and the title come from different sources.
    /// </summary>
    public class QuotationComparisonQuoteDetailsCurrencyCodeSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.Currency;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsCurrencyCode;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

        public string Title => "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());

        /// <summary>
        /// CurrencyCode is the entry left out here, so Rate is followed directly by Factor, and
        /// both CalculatedRate and Comments stay in.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.QuotationComparisonQuoteDetailsOrderNumber,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceName,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceDescription,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsUnit,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsQuoteQuantity,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRate,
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
            SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentRateAdjustment,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpRate,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsComments,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
    }

    /// <summary>
    /// Help item for the resource description column. Target is ResourceDescription, so Title is
    /// built from that target's description, while Content reads the member named Description.
    /// </summary>
    public class QuotationComparisonQuoteDetailsDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.Description;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceDescription;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

        public string Title => "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());

        /// <summary>
        /// ResourceDescription is the entry left out, so ResourceName is followed directly by Unit.
        /// The other 23 entries keep the shared order.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.QuotationComparisonQuoteDetailsOrderNumber,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceName,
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
            SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentRateAdjustment,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpRate,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsComments,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
            SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
    }
}
