/*
 * Supplies the shared setup for actions that move a parent schedule item to the Finished state. It
 * mirrors the Check base but has its own caption, tooltip, icon, key tip F and the Ctrl+3 and
 * Ctrl+NumPad3 shortcuts. ParentScheduleItemStateActionBase performs the change and consults the
 * two overrides below for the target state and for whether to close the window.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem
{
    [RibbonToolTip("Finish the parent Schedule Item.\r\n\r\nFinished indicates that an item has been completely estimated and is included in the project’s calculations.")]
    [RibbonKeyTip("F")]
    [RibbonCaption("Finish")]
    [RibbonGlyph("Finish", Calretec.ExpertEstimation.ClientInfrastructure.Content.IconSize._32x32)]
    [Shortcut(ModifierKeys.Control, Key.D3, false, Order = 1)]
    [Shortcut(ModifierKeys.Control, Key.NumPad3, false, Order = 2)]
    public abstract class FinishParentScheduleItemActionBase : ParentScheduleItemStateActionBase
    {
        /// <summary>
        /// Used only for the close-window lookup; the other constructor arguments are handed to the
        /// base class unchanged.
        /// </summary>
        private readonly IUserSettingsProvider _userSettingsProvider;

        protected FinishParentScheduleItemActionBase(
            IClientEventBroker clientEventBroker, 
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider,
            IProductEditionProvider productEditionProvider) 
            : base(clientEventBroker, directCostScheduleCommandService, overheadCostScheduleCommandService, securityProvider, productEditionProvider)
        {
            _userSettingsProvider = userSettingsProvider;
        }

        protected override bool CloseAfterExecution()
        {
            // Shares the CloseWindowWhenParentIsFinishedOrChecked option with the Check action and
            // reads it fresh on each call, so one setting controls closing after either state
            // change.
            return _userSettingsProvider.GetSetting(m => m.Options).CostEstimateOptions.CloseWindowWhenParentIsFinishedOrChecked;
        }

        protected override CostScheduleItemState StateToChangeTo
        {
            get { return CostScheduleItemState.Finished; }
        }
    }
}
