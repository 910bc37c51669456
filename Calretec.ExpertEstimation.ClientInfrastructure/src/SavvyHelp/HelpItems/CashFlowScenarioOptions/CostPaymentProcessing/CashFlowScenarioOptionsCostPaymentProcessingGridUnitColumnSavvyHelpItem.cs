/*
 * Describes the help entry for the unit column of the cost payment processing grid. It pairs the
 * description text with the target, element type and area that identify the entry. Title and
 * RelatedHelpTargets are rebuilt from constants on every read, so the class holds no state and
 * every instance gives the same answers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
	public class CashFlowScenarioOptionsCostPaymentProcessingGridUnitColumnSavvyHelpItem : ISavvyHelpItem
	{
		/// <summary>
		/// The wording comes from a shared static descriptions holder, so changes to the text go
		/// there and not in this class.
		/// </summary>
		public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingUnitColumn;

		public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingUnitColumn;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Returns a new list on each read, so a caller that adds or removes entries changes only
		/// its own copy; the twelve targets leave out this unit column's own target.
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
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule
		}.Select((SavvyHelpTarget t) => new RelatedSavvyHelpTarget(t)).ToList();
	}
}
