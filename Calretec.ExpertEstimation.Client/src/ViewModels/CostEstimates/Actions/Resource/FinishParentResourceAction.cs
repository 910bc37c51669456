/*
 * Supplies the ribbon command, with Ctrl+3 and NumPad3 shortcuts, that sets parent resources to
 * Finished in the same resource view as the Check action. It differs from
 * CheckParentResourceAction only in ribbon metadata, shortcuts and the target state. The state
 * change itself is done by ParentResourceStateActionBase.
 */
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using ClientInfrastructure.Shortcuts;
    using Enums;
    using Security;
    using WebServices.Contracts;
    using System.Windows.Input;

    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.EstimateResourceManageState, 3)]
    [RibbonCaption("Finish")]
    [RibbonToolTip("Change the state of the Group Resource(s) to Finished.\r\n\r\nFinished indicates that the Group Resource has been completely estimated and is included in calculations.")]
    [RibbonKeyTip("F")]
    [RibbonGlyph("Finish")]
    [Shortcut(ModifierKeys.Control, Key.D3, Order = 1)]
    [Shortcut(ModifierKeys.Control, Key.NumPad3, Order = 2)]
    public class FinishParentResourceAction : ParentResourceStateActionBase
    {
        /// <summary>
        /// Not forwarded to the base; it is used only to read the close-window option.
        /// </summary>
        private readonly IUserSettingsProvider _userSettingsProvider;

        public FinishParentResourceAction
        (
            IClientEventBroker clientEventBroker,
            IResourceCommandService resourceCommandService,
            ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider,
            IProductEditionProvider productEditionProvider
        )
            : base(
                  clientEventBroker, 
                  resourceCommandService,
                  securityProvider,
                  productEditionProvider
                  )
        {
            _userSettingsProvider = userSettingsProvider;
        }

        protected override bool CloseAfterExecution()
        {
            // This is the same CloseWindowWhenParentIsFinishedOrChecked flag the Check action
            // reads, so one user option governs closing for both. It is looked up on each call, so
            // edits to the settings take effect without rebuilding the action.
            return _userSettingsProvider.GetSetting(m => m.Options).CostEstimateOptions.CloseWindowWhenParentIsFinishedOrChecked;
        }
        protected override ResourceState StateToChangeTo
            => ResourceState.Finished;
    }
}
