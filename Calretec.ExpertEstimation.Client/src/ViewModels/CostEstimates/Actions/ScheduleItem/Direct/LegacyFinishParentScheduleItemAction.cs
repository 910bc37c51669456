/*
 * Gives the direct cost schedule view a hidden F10 shortcut that toggles the parent schedule
 * item's Finished state. The base class receives the command services and settings, and this class
 * only picks the target state.
 */
using System.Windows.Input;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Bound to F10 with no modifier keys and marked InvisibleAction, so it has no RibbonGroup.
  /// </summary>
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  [Shortcut(ModifierKeys.None, Key.F10, true)]
	[InvisibleAction]
	public class LegacyFinishParentScheduleItemAction : LegacyParentScheduleItemStateActionBase
	{
		public LegacyFinishParentScheduleItemAction(
			IClientEventBroker clientEventBroker,
			IDirectCostScheduleCommandService directCostScheduleCommandService,
			IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
			ExpertEstimation.Security.ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider,
			IUserSettingsProvider userSettingsProvider) : base(
			clientEventBroker, directCostScheduleCommandService, overheadCostScheduleCommandService, securityProvider, productEditionProvider, userSettingsProvider)
		{
		}

		/// <summary>
		/// For example, a parent in Unfinished or Check goes to Finished, and a parent in Finished
		/// goes to Unfinished. The result is computed anew on each read of CurrentParentState.
		/// </summary>
		protected override CostScheduleItemState StateToChangeTo => CurrentParentState != CostScheduleItemState.Finished ? CostScheduleItemState.Finished : CostScheduleItemState.Unfinished;
	}
}
