/*
 * Binds F11, with no modifier key, to the check state of the parent schedule item on the same
 * view. The action is marked invisible instead of being placed in a ribbon group. Its only logic
 * is choosing the target state; the base class receives the broker, both cost schedule command
 * services and the user settings.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [InvisibleAction]
    [Shortcut(ModifierKeys.None, Key.F11, true)]
    public class LegacyCheckParentScheduleItemAction : LegacyParentScheduleItemStateActionBase
    {
        public LegacyCheckParentScheduleItemAction(IClientEventBroker clientEventBroker, IDirectCostScheduleCommandService directCostScheduleCommandService, IOverheadCostScheduleCommandService overheadCostScheduleCommandService, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IUserSettingsProvider userSettingsProvider) : base(clientEventBroker, directCostScheduleCommandService, overheadCostScheduleCommandService, securityProvider, productEditionProvider, userSettingsProvider)
        {
        }

        /// <summary>
        /// Toggles around Check. A parent already in Check gets Unfinished, and any other state,
        /// Finished included, gets Check. So F11 on a finished parent moves it to Check, not to
        /// Unfinished.
        /// </summary>
        protected override CostScheduleItemState StateToChangeTo => CurrentParentState == CostScheduleItemState.Check ? CostScheduleItemState.Unfinished : CostScheduleItemState.Check;
    }
}
