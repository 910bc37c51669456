/*
 * Provides the help entry for the quoter factor grid column of the quotation comparison quotation
 * area. It holds no state: each property returns a constant or derives its value from constants on
 * every read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation
{
	public class QuotationComparisonQuotationQuoterFactorSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => QuotationComparisonQuotationSavvyDescriptions.QuoterFactor;

		public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationQuoterFactor;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;

		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Built anew on each get, so a caller that changes the returned list does not affect later
		/// reads. The eleven entries keep the area's shared order with QuoterFactor itself left
		/// out.
		/// </summary>
		public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
		{
			SavvyHelpTarget.QuotationComparisonQuotationLock,
			SavvyHelpTarget.QuotationComparisonQuotationSelected,
			SavvyHelpTarget.QuotationComparisonQuotationRank,
			SavvyHelpTarget.QuotationComparisonQuotationName,
			SavvyHelpTarget.QuotationComparisonQuotationNotes,
			SavvyHelpTarget.QuotationComparisonQuotationCalculatedTotal,
			SavvyHelpTarget.QuotationComparisonQuotationIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationPercentDifference,
			SavvyHelpTarget.QuotationComparisonQuotationStatus,
			SavvyHelpTarget.QuotationComparisonQuotationWindow
		}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

		/// <summary>
		/// Uses the same page as the other items of this area, so all of them open one help
		/// document.
		/// </summary>
		public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
	}
}
