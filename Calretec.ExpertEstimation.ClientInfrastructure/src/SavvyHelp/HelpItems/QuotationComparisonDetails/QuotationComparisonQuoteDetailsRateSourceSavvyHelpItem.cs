/*
 * Supplies the help entry for the rate-source column of the quote-details grid in a quotation
 * comparison, through the ISavvyHelpItem members. Every member is a computed property with no
 * stored state, so each read rebuilds its value. The title is built from the descriptions of
 * Target and ElementType. The related list points to the sibling columns and the window of the
 * same grid.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
	using System.Collections.Generic;
	using System.Linq;
	using Extensions;
	using Binding;
	using Enums.SavvyHelp;

	public class QuotationComparisonQuoteDetailsRateSourceSavvyHelpItem : ISavvyHelpItem
	{
		/// <summary>
		/// Text is read from the shared quote-details descriptions holder, so editing that entry
		/// changes this help item without touching the class.
		/// </summary>
		public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.RateSource;

		public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

		/// <summary>
		/// Fills the two placeholders with the description of Target and then the description of
		/// ElementType, and adds a trailing colon, giving a title such as "&lt;target text&gt;
		/// &lt;grid column text&gt;:"; changing either enum value changes the title.
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		public List<RelatedSavvyHelpTarget> RelatedHelpTargets
		{
			get
			{
				// A new list is built on every read, so a caller can change what it gets back
				// without affecting later reads. The item's own rate-source target is left out,
				// and Select keeps the order written here when wrapping each target.
				return new List<SavvyHelpTarget>()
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
					SavvyHelpTarget.QuotationComparisonQuoteDetailsComments,
					SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow,
				}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
			}
		}

		/// <summary>
		/// This page is shared with the other quote-details items here, so a page rename must be
		/// made in each of them.
		/// </summary>
		public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
	}
}
