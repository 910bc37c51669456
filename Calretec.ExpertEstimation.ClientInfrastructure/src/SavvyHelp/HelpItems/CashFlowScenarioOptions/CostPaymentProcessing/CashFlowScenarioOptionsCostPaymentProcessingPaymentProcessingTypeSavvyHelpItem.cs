/*
 * Defines the help entry for the payment processing type field on the cost payment processing
 * page. It mirrors the rule entry, with Content and Target switched to the type values. Its
 * related list points at the rule field in place of itself, so the two entries link to each other.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
	public class CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingTypeSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingPaymentProcessingType;

		public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType;

		/// <summary>
		/// Field element type; the Title for this entry ends with the field description followed by
		/// a colon.
		/// </summary>
		public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

		public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Eleven targets built into a new list on each read. The unit column target and this
		/// entry's own type target are absent, while the rule field is the last link.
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
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule
		}.Select((SavvyHelpTarget t) => new RelatedSavvyHelpTarget(t)).ToList();
	}
}
