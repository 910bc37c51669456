/*
 * Supplies the help entry for the percent difference grid column in the quotation comparison
 * quotation area. Every member returns fixed values. Title and RelatedHelpTargets are recomputed
 * on each read, so every access yields a new string and a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation
{
	public class QuotationComparisonQuotationPercentDifferenceSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => QuotationComparisonQuotationSavvyDescriptions.PercentDifference;

		public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationPercentDifference;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;

		/// <summary>
		/// Target's description fills the first placeholder and ElementType's description fills the
		/// second, followed by a colon; descriptions "A" and "B" would give "A B:".
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Lists eleven sibling targets of the same area in a fixed order, without this item's own
		/// Target, and wraps each one in a RelatedSavvyHelpTarget.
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
			SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationStatus,
			SavvyHelpTarget.QuotationComparisonQuotationWindow
		}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

		public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
	}
}
