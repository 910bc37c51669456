/*
 * Gives the direct cost schedule view a hidden F11 shortcut that moves the parent schedule item
 * into or out of the Check state. The base class receives the command services and settings, and
 * only the target state is decided here.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;

using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
	/// <summary>
	/// Marked InvisibleAction and given no RibbonGroup; it is bound to F11 with no modifier keys.
	/// </summary>
	[InvisibleAction]
	[RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
	[Shortcut(ModifierKeys.None, Key.F11, true)]
	public class LegacyCheckParentScheduleItemAction : LegacyParentScheduleItemStateActionBase
	{

		public LegacyCheckParentScheduleItemAction(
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
		/// Toggles around Check: a parent in Unfinished or Finished goes to Check, and a parent in
		/// Check goes to Unfinished. The getter is evaluated on each read, so it always follows the
		/// current value of CurrentParentState.
		/// </summary>
		protected override CostScheduleItemState StateToChangeTo
    {
      get
      {
        return CurrentParentState != CostScheduleItemState.Check ? CostScheduleItemState.Check : CostScheduleItemState.Unfinished;
      }
    }
	}
}
