/*
 * Supplies the help entry for the rolled-up-rate column of the quote-details grid in a quotation
 * comparison. Each property is recomputed on every access and none of them holds state. The title
 * combines the target and element-type descriptions, and the related targets cover the grid's
 * other columns and its window.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
	using System.Collections.Generic;
	using System.Linq;
	using Extensions;
	using Binding;
	using Enums.SavvyHelp;

	public class QuotationComparisonQuoteDetailsRolledUpRateSavvyHelpItem : ISavvyHelpItem
	{
		/// <summary>
		/// Uses the description of a calculated rate that includes the independent value, rather
		/// than an entry named after the rolled-up rate, so that text is what this column's help
		/// shows.
		/// </summary>
		public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.CalculatedRateIncludingIndependentValue;

		public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpRate;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

		/// <summary>
		/// Uses the same format as the sibling items, with Target's description first and the
		/// grid-column description second, ending in a colon.
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		public List<RelatedSavvyHelpTarget> RelatedHelpTargets
		{
			get
			{
				// Every column except rolled-up rate is listed here, so this item does not point
				// back to itself. The window target is last, and Select turns each entry into a
				// RelatedSavvyHelpTarget in the same order. A new list is made on each read.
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
					SavvyHelpTarget.QuotationComparisonQuoteDetailsComments,
					SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
					SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow,
				}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
			}
		}

		/// <summary>
		/// All items in this folder open the same help page, so they are kept in step by hand.
		/// </summary>
		public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
	}
}
