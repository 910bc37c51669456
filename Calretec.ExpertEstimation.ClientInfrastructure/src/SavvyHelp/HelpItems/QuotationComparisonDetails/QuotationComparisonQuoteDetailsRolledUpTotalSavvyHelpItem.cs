/*
 * Supplies the help entry for the rolled-up-total column of the quote-details grid in a quotation
 * comparison. Nothing is stored, and each property works out its value again when it is read.
 * Title text comes from the target and element-type descriptions, and the related list links to
 * the other quote-details columns and the window.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
	using System.Collections.Generic;
	using System.Linq;
	using Extensions;
	using Binding;
	using Enums.SavvyHelp;

	public class QuotationComparisonQuoteDetailsRolledUpTotalSavvyHelpItem : ISavvyHelpItem
	{
		/// <summary>
		/// The text used is the description of a total that includes the independent cost estimate
		/// value, taken from the shared descriptions holder.
		/// </summary>
		public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.TotalIncludingIndependentCostEstimateValue;

		public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpTotal;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

		/// <summary>
		/// The title follows the pattern "&lt;target description&gt; &lt;element type
		/// description&gt;:". A new Target value changes the first part, and ElementType.GridColumn
		/// fixes the second.
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		public List<RelatedSavvyHelpTarget> RelatedHelpTargets
		{
			get
			{
				// Rolled-up total is the one target left out of this list, while rolled-up rate
				// stays in, placed after independent rate adjustment. The list is rebuilt and
				// wrapped into RelatedSavvyHelpTarget objects on every read.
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
					SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentRateAdjustment,
					SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpRate,
					SavvyHelpTarget.QuotationComparisonQuoteDetailsComments,
					SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
					SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow,
				}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
			}
		}

		/// <summary>
		/// Same page as the other quote-details items, so renaming it means changing each of these
		/// classes.
		/// </summary>
		public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
	}
}
