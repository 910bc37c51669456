/*
 * Defines the ribbon command, with Ctrl+2 and NumPad2 shortcuts, that moves a parent resource to
 * the Check state in the resource view named by the owner id. The state change itself is inherited
 * from ParentResourceStateActionBase. This class only supplies the target state and, through the
 * user's options, whether the window closes afterwards.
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
    [RibbonGroup(RibbonGroup.EstimateResourceManageState, 2)]
    [RibbonCaption("Check")]
    [RibbonToolTip("Change the state of the Resource to Check.\r\n\r\nCheck indicates that the Group Resource has been estimated but needs checking prior to completion of the tender, and has been included in the calculations.")]
    [RibbonKeyTip("K")]
    [RibbonGlyph("Check")]
    [Shortcut(ModifierKeys.Control, Key.D2, Order = 1)]
    [Shortcut(ModifierKeys.Control, Key.NumPad2, Order = 2)]
    public class CheckParentResourceAction : ParentResourceStateActionBase
    {
        /// <summary>
        /// Held only by this class, because the base constructor is not given it.
        /// </summary>
        private readonly IUserSettingsProvider _userSettingsProvider;

        public CheckParentResourceAction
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
            // The setting is read on each call rather than cached, so a change to the option
            // applies to the next execution. FinishParentResourceAction reads the same flag.
            return _userSettingsProvider.GetSetting(m => m.Options).CostEstimateOptions.CloseWindowWhenParentIsFinishedOrChecked;
        }
        protected override ResourceState StateToChangeTo 
            => ResourceState.Check;
    }
}
