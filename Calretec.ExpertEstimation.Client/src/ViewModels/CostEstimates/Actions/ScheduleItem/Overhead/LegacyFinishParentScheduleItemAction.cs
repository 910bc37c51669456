/*
 * Binds F10, with no modifier key, to the finished state of the parent schedule item on the same
 * view. The action is marked invisible, not ribbon-grouped. It only chooses the target state; the
 * base class takes the broker, both cost schedule command services and the user settings.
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
    [Shortcut(ModifierKeys.None, Key.F10, true)]
    public class LegacyFinishParentScheduleItemAction : LegacyParentScheduleItemStateActionBase
    {
        public LegacyFinishParentScheduleItemAction(IClientEventBroker clientEventBroker, IDirectCostScheduleCommandService directCostScheduleCommandService, IOverheadCostScheduleCommandService overheadCostScheduleCommandService, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IUserSettingsProvider userSettingsProvider) : base(clientEventBroker, directCostScheduleCommandService, overheadCostScheduleCommandService, securityProvider, productEditionProvider, userSettingsProvider)
        {
        }

        /// <summary>
        /// Toggles around Finished. A Finished parent goes back to Unfinished, while any other
        /// state, Check included, goes to Finished. So F10 on a parent in Check skips Unfinished.
        /// </summary>
        protected override CostScheduleItemState StateToChangeTo => CurrentParentState == CostScheduleItemState.Finished ? CostScheduleItemState.Unfinished : CostScheduleItemState.Finished;
    }
}
