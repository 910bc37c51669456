/*
 * Gives the help entry for the status grid column of the quotation comparison quotation area.
 * Every property is computed from constants, so instances carry no state and can be read in any
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation
{
	public class QuotationComparisonQuotationStatusSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => QuotationComparisonQuotationSavvyDescriptions.Status;

		public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationStatus;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;

		/// <summary>
		/// Formats the two enum descriptions into the "target element-type:" form each time the
		/// property is read.
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Holds eleven entries in the area's shared order with Status dropped, so Window follows
		/// PercentDifference directly. A new list is built on every read, so changes made by one
		/// caller do not reach another.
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
			SavvyHelpTarget.QuotationComparisonQuotationPercentDifference,
			SavvyHelpTarget.QuotationComparisonQuotationWindow
		}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

		/// <summary>
		/// Matches the page used by the sibling items of this area.
		/// </summary>
		public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
	}
}
