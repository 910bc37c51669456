/*
 * Represents the help entry for the TotalIncludingIndependentCostEstimateValue grid column in the
 * quotation comparison quotation area. All properties come from constants and a shared
 * descriptions class, and none store state between reads.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation
{
	public class QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValueSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => QuotationComparisonQuotationSavvyDescriptions.TotalIncludingIndependentCostEstimateValue;

		public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;

		/// <summary>
		/// Combines Target's description and ElementType's description, separated by a space and
		/// ending in a colon, and recomputes the result on each read.
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Returns the shared eleven-target sequence of this area with this item's own Target left
		/// out. Because the getter is expression-bodied, every read allocates a new list of
		/// RelatedSavvyHelpTarget.
		/// </summary>
		public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
		{
			SavvyHelpTarget.QuotationComparisonQuotationLock,
			SavvyHelpTarget.QuotationComparisonQuotationSelected,
			SavvyHelpTarget.QuotationComparisonQuotationRank,
			SavvyHelpTarget.QuotationComparisonQuotationName,
			SavvyHelpTarget.QuotationComparisonQuotationNotes,
			SavvyHelpTarget.QuotationComparisonQuotationQuoterFactor,
			SavvyHelpTarget.QuotationComparisonQuotationCalculatedTotal,
			SavvyHelpTarget.QuotationComparisonQuotationIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationPercentDifference,
			SavvyHelpTarget.QuotationComparisonQuotationStatus,
			SavvyHelpTarget.QuotationComparisonQuotationWindow
		}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

		/// <summary>
		/// Uses the same page as the other five quotation comparison quotation items.
		/// </summary>
		public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
	}
}
