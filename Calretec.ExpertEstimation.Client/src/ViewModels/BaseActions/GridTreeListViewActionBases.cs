/*
 * Opens a built-in panel of the tree list view shown in the action's lock scope. The base
 * OnExecute publishes a GetViewClientRequest through the client event broker and passes the
 * resulting tree list view to the abstract OnExecute overload. The three subclasses each fill that
 * overload with one call: column chooser, filter editor or search panel. If the request yields no
 * tree list view, nothing is opened and no message is shown.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    /// <summary>
    /// Base of the actions that work on the tree list view of the grid shown in the action's lock
    /// scope (column chooser, filter editor, search panel); the tree-list counterpart of
    /// GridTableViewActionBase. They change only the view, so they run on read-only items too.
    /// </summary>
    public abstract class GridTreeListViewActionBase : DirectActionBase
    {
        protected GridTreeListViewActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        public override void OnExecute()
        {
            var request = new GetViewClientRequest(LockScope);
            // The answer is read from the request object right after publishing, so the code
            // relies on it being filled in during this call.
            ClientEventBroker.PublishClientRequest(request, true);

            // When TryGetTreeListView fails, the subclass hook is skipped and the action ends
            // quietly.
            if (request.TryGetTreeListView(out var treeListView))
            {
                OnExecute(treeListView);
            }
        }

        /// <summary>
        /// Called only after the request produced a tree list view, so overrides act on that view
        /// directly and need not ask for it again.
        /// </summary>
        protected abstract void OnExecute(TreeListViewEx treeListView);
    }

    public abstract class OpenColumnChooserActionTreeListViewAction : GridTreeListViewActionBase
    {
        protected OpenColumnChooserActionTreeListViewAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        protected override void OnExecute(TreeListViewEx treeListView) => treeListView.ShowColumnChooser();
    }

    public abstract class OpenFilterEditorActionTreeListViewBase : GridTreeListViewActionBase
    {
        protected OpenFilterEditorActionTreeListViewBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        protected override void OnExecute(TreeListViewEx treeListView) => treeListView.ShowFilterEditor(null);
    }

    public abstract class OpenGridSearchActionTreeListActionBase : GridTreeListViewActionBase
    {
        protected OpenGridSearchActionTreeListActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        protected override void OnExecute(TreeListViewEx treeListView) => treeListView.ShowSearchPanel(true);
    }
}
