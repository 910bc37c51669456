/*
 * Describes the help entry for the rank grid column of the quotation comparison quotation area,
 * built from fixed enum values and a shared descriptions class. Nothing is cached: the derived
 * properties are rebuilt whenever they are read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation
{
	public class QuotationComparisonQuotationRankSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => QuotationComparisonQuotationSavvyDescriptions.Rank;

		public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationRank;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;

		/// <summary>
		/// Composed on each read from the two enum descriptions, joined by a space and ending in a
		/// colon, giving the form "target element-type:".
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Holds eleven targets: the sequence the sibling items share, with Rank left out. Each is
		/// wrapped in a RelatedSavvyHelpTarget, and a new list is allocated on every get.
		/// </summary>
		public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
		{
			SavvyHelpTarget.QuotationComparisonQuotationLock,
			SavvyHelpTarget.QuotationComparisonQuotationSelected,
			SavvyHelpTarget.QuotationComparisonQuotationName,
			SavvyHelpTarget.QuotationComparisonQuotationNotes,
			SavvyHelpTarget.QuotationComparisonQuotationQuoterFactor,
			SavvyHelpTarget.QuotationComparisonQuotationCalculatedTotal,
			SavvyHelpTarget.QuotationComparisonQuotationIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationPercentDifference,
			SavvyHelpTarget.QuotationComparisonQuotationStatus,
			SavvyHelpTarget.QuotationComparisonQuotationWindow
		}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

		public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
	}
}
