/*
 * Exposes a command that updates quantities over time for direct cost schedule items, reachable
 * through a keyboard shortcut and a ribbon button. The class adds no logic of its own: it plugs a
 * direct fill-selection request generation strategy into the generic UpdateQuantitiesAction, which
 * does the work with the injected services.
 */
using DevExpress.Mvvm;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Operations.UpdateQuantitiesOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Strategies;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CashFlow.QuantitiesOverTime;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Actions.Direct {

	/// <summary>
	/// The attributes bind the command to Control+S, require FillSelectionPrivilege, and place it
	/// first in the spreadsheet edit ribbon group of the view with the given owner id.
	/// </summary>
	[Shortcut(ModifierKeys.Control, Key.S, false)]
	[Privilege(typeof(FillSelectionPrivilege))]
	[RibbonCaption("Fill Selection")]
	[RibbonToolTip("Fill the selected cells evenly with the remaining quantity.")]
	[RibbonOwnerViewId("0BDFF52D-980A-4D44-8D30-07D70BD16E79")]
	[RibbonGlyph("FillSelection", IconSize.Large)]
	[RibbonKeyTip("S")]
	[RibbonGroup(RibbonGroup.ItemsRibbonPageCategoryItemsEditSpreadsheet, 0)]
	public class DirectFillSelectionAction : UpdateQuantitiesAction<DirectCostScheduleItemDataModel> {

		/// <summary>
		/// Every dependency is forwarded unchanged, and each action instance creates its own
		/// strategy, so no strategy state is shared between instances.
		/// </summary>
		public DirectFillSelectionAction(ISecurityProvider securityProvider, ICashFlowScenarioProvider cashFlowScenarioProvider,
			IClientEventBroker clientEventBroker, Factory operationFactory,
			IProductEditionProvider productEditionProvider)
			: base(securityProvider, cashFlowScenarioProvider, clientEventBroker, operationFactory, new DirectFillSelectionRequestGenerationStrategy(), productEditionProvider) {
		}
	}
}
