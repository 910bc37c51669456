/*
 * Provides the page-level help entry for cost payment processing inside the cash flow scenario
 * options window. It works like the column and field entries: constant Content, Target,
 * ElementType and Area, a Title formatted on each read, and a related-target list built fresh on
 * each read. Its links reach wider than those of its child entries, because they cover the sibling
 * pages as well as the processing page's own columns and fields.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
	public class CashFlowScenarioOptionsCostPaymentProcessingPageSavvyHelpItem : ISavvyHelpItem
	{
		public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingPage;

		public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage;

		/// <summary>
		/// The Page element type supplies the second description used in Title.
		/// </summary>
		public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;

		public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Sixteen links in order: the window, four other option pages, then the eleven column and
		/// field targets of this page, the unit column among them. This page's own target is left
		/// out.
		/// </summary>
		public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
		{
			SavvyHelpTarget.CashFlowScenarioOptionsWindow,
			SavvyHelpTarget.CashFlowScenarioOptionsCalendarPage,
			SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage,
			SavvyHelpTarget.CashFlowScenarioOptionsIncomePage,
			SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingNameColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingDescriptionColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSummaryColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingBaseRateColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCalculatedRateColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSubcontractorSupplierColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCodeColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingUnitColumn,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingInheritingFrom,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType,
			SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule
		}.Select((SavvyHelpTarget t) => new RelatedSavvyHelpTarget(t)).ToList();
	}
}
