/*
 * Supplies the shared setup for actions that move a parent schedule item to the Check state. It
 * sets the ribbon caption, tooltip, icon, key tip K and the Ctrl+2 and Ctrl+NumPad2 shortcuts.
 * ParentScheduleItemStateActionBase performs the state change and reads the two overrides below
 * for the target state and for whether the window closes afterwards. Concrete subclasses supply
 * whatever else is needed.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using System.Windows.Input;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem
{
    [RibbonCaption("Check")]
    [RibbonToolTip("Check the parent Schedule Item.\r\n\r\nChecked indicates that an item has been estimated but needs checking prior to completion of the tender, and is included in the project’s calculations.")]
    [RibbonGlyph("Check", Calretec.ExpertEstimation.ClientInfrastructure.Content.IconSize._32x32)]
    [RibbonKeyTip("K")]
    [Shortcut(ModifierKeys.Control, Key.D2, false, Order = 1)]
    [Shortcut(ModifierKeys.Control, Key.NumPad2, false, Order = 2)]
    public abstract class CheckParentScheduleItemActionBase : ParentScheduleItemStateActionBase
    {
        /// <summary>
        /// Kept only to look up the close-window option when the action runs; the other
        /// dependencies go straight to the base class.
        /// </summary>
        private readonly IUserSettingsProvider _userSettingsProvider;

        protected CheckParentScheduleItemActionBase(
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
            // Read at each call rather than cached in the constructor, so a change to the cost
            // estimate options applies to the next execution. The Finish action uses the same
            // option.
            return _userSettingsProvider.GetSetting(m => m.Options).CostEstimateOptions.CloseWindowWhenParentIsFinishedOrChecked;
        }

        protected override CostScheduleItemState StateToChangeTo
        {
            get { return CostScheduleItemState.Check; }
        }
    }
}
