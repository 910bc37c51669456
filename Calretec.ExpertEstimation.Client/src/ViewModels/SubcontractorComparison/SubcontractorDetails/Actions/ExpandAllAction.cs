/*
 * Turns the Expand All command into a client event. The action keeps the event broker passed to
 * its constructor. When it runs, it publishes an ExpandAllClientMessage that carries the base
 * class's LockScope, and leaves the actual expanding to whatever code subscribes to that message.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ViewSpecific;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails.Actions
{
    /// <summary>
    /// These attributes alone place the button in the ribbon and context menu and bind the
    /// Ctrl+Shift+Period shortcut; the class body holds no layout logic.
    /// </summary>
    [RibbonToolTip("Expand all the nodes in the Subcontractor Hierarchy.")]
    [Shortcut(ModifierKeys.Control | ModifierKeys.Shift, Key.OemPeriod)]    
    [RibbonGlyph("ExpandAll")]
    [AppearsOnContextMenu(true)]
    [RibbonGroup(RibbonGroup.StartEdit, 50)]
    [RibbonOwnerViewId("9C9CC0B9-5AF1-45DB-952B-7A674ECC39DF")]
    [RibbonCaption("Expand All")]
    [RibbonKeyTip("EA")]
    public sealed class ExpandAllAction : ReadyAwareDirectActionBase, IButtonAction
    {
        private readonly IClientEventBroker _eventBroker;


        /// <summary>
        /// The security and edition providers go straight to the base class; only the broker is
        /// kept here.
        /// </summary>
        public ExpandAllAction(ISecurityProvider securityProvider,
            IClientEventBroker eventBroker, IProductEditionProvider productEditionProvider) :
            base(securityProvider, productEditionProvider)
        {
            _eventBroker = eventBroker;
        }

        public override void OnExecute()
        {
            // No nodes are expanded here; the message hands LockScope along to its subscribers.
            _eventBroker.PublishClientMessage(new ExpandAllClientMessage(LockScope));
        }
    }
}
