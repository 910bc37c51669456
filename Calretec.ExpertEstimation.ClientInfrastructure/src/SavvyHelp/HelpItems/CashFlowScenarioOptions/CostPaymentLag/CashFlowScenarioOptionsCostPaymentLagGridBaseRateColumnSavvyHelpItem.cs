/*
 * Supplies the help entry for the base rate column of the cost payment lag grid as a set of
 * computed properties with no fields. Nothing is cached: every read of Title formats the enum
 * descriptions again, and every read of RelatedHelpTargets builds and wraps a new list, so the
 * order in which callers read members does not matter.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag
{
	public class CashFlowScenarioOptionsCostPaymentLagGridBaseRateColumnSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagBaseRateColumn;

		public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagBaseRateColumn;

		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

		/// <summary>
		/// Joins the two enum descriptions with a space and a trailing colon; if Target is
		/// described as "A" and ElementType as "B", the result is "A B:".
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Holds eleven links in the order declared and leaves out this item's own target; Select
		/// keeps that order while it wraps each value in a RelatedSavvyHelpTarget.
		/// </summary>
		public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
		{
			SavvyHelpTarget.CashFlowScenarioOptionsWindow,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagNameColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagDescriptionColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSummaryColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCalculatedRateColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSubcontractorSupplierColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCodeColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagUnitColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagInheritingFrom,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCostDelay
		}.Select((SavvyHelpTarget t) => new RelatedSavvyHelpTarget(t)).ToList();
	}
}
