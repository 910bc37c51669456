/*
 * Defines the help entry for the payment processing rule field on the cost payment processing
 * page. Every property is an expression body over constants or enum descriptions, so reading any
 * of them allocates what it returns and changes nothing. Callers that compare related lists should
 * compare their contents, because each read returns a new list instance.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
	public class CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRuleSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingPaymentProcessingRule;

		public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule;

		/// <summary>
		/// Classed as a field, the same as the type and inheriting-from entries, so all three share
		/// the second part of their Title.
		/// </summary>
		public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

		public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Eleven targets: the window, the page, the grid columns except the unit column, the
		/// inheriting-from field and the type field. This rule entry's own target is left out.
		/// </summary>
		public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
		{
			SavvyHelpTarget.CashFlowScenarioOptionsWindow,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingNameColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingDescriptionColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSummaryColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingBaseRateColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCalculatedRateColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSubcontractorSupplierColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCodeColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingInheritingFrom,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType
		}.Select((SavvyHelpTarget t) => new RelatedSavvyHelpTarget(t)).ToList();
	}
}
