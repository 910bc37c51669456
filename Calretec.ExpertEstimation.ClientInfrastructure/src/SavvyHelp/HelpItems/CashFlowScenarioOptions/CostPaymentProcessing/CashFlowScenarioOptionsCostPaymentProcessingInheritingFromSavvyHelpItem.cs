/*
 * Gives the help entry for the inheriting-from field on the cost payment processing page, tagged
 * with the cash flow scenario options area. Its properties read constants and are computed each
 * time they are read. Title draws on both Target and ElementType, so a change to either one also
 * changes the heading shown.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
	public class CashFlowScenarioOptionsCostPaymentProcessingInheritingFromSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingInheritingFrom;

		public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingInheritingFrom;

		/// <summary>
		/// This entry is a field and not a grid column, so the field description fills the second
		/// part of Title.
		/// </summary>
		public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

		public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Lists eleven targets: the window, the page, the grid columns and the two payment
		/// processing fields. Neither this entry's own target nor the unit column target appears in
		/// the list.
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
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule
		}.Select((SavvyHelpTarget t) => new RelatedSavvyHelpTarget(t)).ToList();
	}
}
