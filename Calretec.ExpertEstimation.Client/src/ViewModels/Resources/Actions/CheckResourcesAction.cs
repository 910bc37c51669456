/*
 * Implements a ribbon action, also bound to Ctrl+2 and Ctrl+NumPad2, that moves the selected group
 * resources into the Check state. All the work happens in ResourceStateAction; this class only
 * supplies the target state and the group flag that the base class reads.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions
{
    [RibbonGroup(RibbonGroup.ResourceState, 4)]
    [RibbonKeyTip("5")]
    [RibbonOwnerViewId(ViewIds.ResourceRibbon)]
    [Shortcut(ModifierKeys.Control, Key.D2, Order = 1)]
    [Shortcut(ModifierKeys.Control, Key.NumPad2, Order = 2)]
    [RibbonGlyph(Glyphs.Check, IconSize.Small)]
    [RibbonCaption("Check")]
    [RibbonToolTip("Change the state of the selected Group Resource(s) to Reviewed.\r\n\r\n" +
                   "Reviewed indicates that the Group Resource has been estimated but needs checking prior to " +
                   "completion of the tender, and has been included in the calculations.")]
    public class CheckResourcesAction : ResourceStateAction
    {
        /// <summary>
        /// Passes its dependencies to the base class unchanged; this class keeps no state of its
        /// own.
        /// </summary>
        public CheckResourcesAction(UpdateResourceOperationBuilder.Factory updateResourceOperationBuilderFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(updateResourceOperationBuilderFactory, securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// The state the base action writes to each selected resource.
        /// </summary>
        protected override ResourceState TargetState => ResourceState.Check;

        /// <summary>
        /// True limits the action to group resources, as the caption and tooltip describe.
        /// </summary>
        protected override bool ForGroupResources => true;
    }
}
