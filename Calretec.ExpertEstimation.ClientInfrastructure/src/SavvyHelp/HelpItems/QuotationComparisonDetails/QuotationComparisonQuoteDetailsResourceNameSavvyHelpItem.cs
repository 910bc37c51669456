/*
 * Supplies the help entry for the resource-name column of the quote-details grid in a quotation
 * comparison. Every property is computed on each read and nothing is cached. Target and
 * ElementType feed the title, and the related list links to the grid's other columns and its
 * window.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
	using System.Collections.Generic;
	using System.Linq;
	using Extensions;
	using Binding;
	using Enums.SavvyHelp;

	public class QuotationComparisonQuoteDetailsResourceNameSavvyHelpItem : ISavvyHelpItem
	{
		/// <summary>
		/// The description used is the plain Name entry of the shared descriptions holder, not one
		/// named after the resource.
		/// </summary>
		public string Content => QuotationComparisonQuoteDetailsSavvyDescriptions.Name;

		public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceName;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuoteDetails;

		/// <summary>
		/// Same title pattern as the sibling items: target description, a space, the element-type
		/// description, then a colon; only the Target value differs between them.
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		public List<RelatedSavvyHelpTarget> RelatedHelpTargets
		{
			get
			{
				// The resource-name target is the entry missing from this list, so the item never
				// links to itself, and rate source sits between comments and the window. Because
				// the list is rebuilt on each get, changes made by a caller are lost on the next
				// read.
				return new List<SavvyHelpTarget>()
				{
					SavvyHelpTarget.QuotationComparisonQuoteDetailsOrderNumber,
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
					SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
					SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow,
				}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
			}
		}

		/// <summary>
		/// The page name must match a page in the help output, or the link opens nothing useful.
		/// </summary>
		public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
	}
}
