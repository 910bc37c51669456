/*
 * Ribbon button and F5 shortcut that, when run, publishes a RefreshDataClientMessage carrying the
 * action's LockScope through the client event broker. The attributes place it in a ribbon group on
 * one view and mark it to run in the background behind a "Loading..." indicator, so the refresh
 * itself is left to the message's subscribers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.GlobalDefines.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;

namespace Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines.UsageTree.Actions
{
    /// <summary>
    /// The shortcut is bound to F5 with no modifier keys.
    /// </summary>
    [Shortcut(ModifierKeys.None, Key.F5, false)]
    [RibbonToolTip("Refresh the Usage Tree.\r\n\r\nAny changes made in other areas of the project will update the relevant items.")]
    [RibbonCaption("Refresh")]
    [ExecutesInBackground("Loading...")]
    [RibbonOwnerViewId("9DB2C9B4-69E2-42F9-A089-9CC377A6E111")]
    [RibbonGroup(RibbonGroup.GlobalDefinesUsageTreeTree, 2)]
    [RibbonGlyph("Refresh", IconSize.Size16x16)]
    [RibbonKeyTip("RE")]
    public class RefreshDataAction : ReadyAwareDirectActionBase, IButtonAction, IRibbonAction
    {
        /// <summary>
        /// Held only so OnExecute can publish.
        /// </summary>
        private readonly IClientEventBroker _eventBroker;

        /// <summary>
        /// The security and edition providers go to the base class; only the broker is kept here.
        /// </summary>
        public RefreshDataAction(
            ISecurityProvider securityProvider,
            IClientEventBroker eventBroker,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _eventBroker = eventBroker;
        }

        /// <summary>
        /// Loads nothing itself; it just publishes with the inherited LockScope and returns.
        /// </summary>
        public override void OnExecute()
        {
            //Publish the message to refresh data
            _eventBroker.PublishClientMessage(new RefreshDataClientMessage(LockScope));
        }
    }
}
