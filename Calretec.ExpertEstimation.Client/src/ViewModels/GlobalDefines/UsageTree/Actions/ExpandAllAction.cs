/*
 * Mirrors the collapse action for expanding. Executing it publishes an ExpandAllClientMessage on
 * the client event broker, and the usage tree changes only if some subscriber handles that
 * message.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ViewSpecific;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines.UsageTree.Actions
{
    /// <summary>
    /// The order value 3 in GD_UsageTree_ActionGroup puts this button ahead of CollapseAllAction
    /// (4) under the same owner view id. Its key tip is EA.
    /// </summary>
    [RibbonOwnerViewId("9DB2C9B4-69E2-42F9-A089-9CC377A6E111")]
    [RibbonGroup(RibbonGroup.GD_UsageTree_ActionGroup, 3)]
    [RibbonCaption("Expand All")]
    [RibbonToolTip("Expand all the nodes in the Usage Tree.")]
    [RibbonKeyTipAttribute("EA")]
    [RibbonGlyph("ExpandAll", IconSize.Icon16x16)]

    public class ExpandAllAction : ReadyAwareDirectActionBase
    {
        readonly IClientEventBroker _eventBroker;

        /// <summary>
        /// The security and product edition providers go to the base class. Only the broker is kept
        /// here, for OnExecute to publish through.
        /// </summary>
        public ExpandAllAction(ISecurityProvider securityProvider,
           IClientEventBroker eventBroker,
           IProductEditionProvider productEditionProvider)
           : base(securityProvider, productEditionProvider)
        {
            _eventBroker = eventBroker;
        }

        public override void OnExecute()
        {
            _eventBroker.PublishClientMessage(new ExpandAllClientMessage(LockScope));
        }
    }
}
