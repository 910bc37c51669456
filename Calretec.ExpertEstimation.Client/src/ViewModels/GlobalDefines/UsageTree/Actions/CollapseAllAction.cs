/*
 * Turns a ribbon button into a request to collapse the usage tree. Executing it publishes a
 * CollapseAllClientMessage through the client event broker, and whichever component subscribes to
 * that message does the actual collapsing.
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
    /// The group order value 4 places this button after ExpandAllAction, which uses 3 in the same
    /// group under the same owner view id.
    /// </summary>
    [RibbonOwnerViewId("9DB2C9B4-69E2-42F9-A089-9CC377A6E111")]
    [RibbonGroup(RibbonGroup.GD_UsageTree_ActionGroup, 4)]
    [RibbonCaption("Collapse All")]
    [RibbonToolTip("Collapse all the nodes in the Usage Tree.")]
    [RibbonKeyTipAttribute("CA")]
    [RibbonGlyph("CollapseAll", IconSize.Icon16x16)]

    public class CollapseAllAction : ReadyAwareDirectActionBase
    {
        readonly IClientEventBroker _eventBroker;

        public CollapseAllAction(ISecurityProvider securityProvider,
           IClientEventBroker eventBroker,
           IProductEditionProvider productEditionProvider)
           : base(securityProvider, productEditionProvider)
        {
            _eventBroker = eventBroker;
        }

        public override void OnExecute()
        {
            // LockScope comes from the base class and is carried in the message, so subscribers
            // get the action's scope.
            _eventBroker.PublishClientMessage(new CollapseAllClientMessage(LockScope));
        }
    }
}
