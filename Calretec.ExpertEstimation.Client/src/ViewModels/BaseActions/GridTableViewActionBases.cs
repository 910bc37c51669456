/*
 * Gives ribbon actions a shared two-step execution. First it publishes a request for the view of
 * the action's lock scope; then, only if the request comes back holding a table view, it hands
 * that view to the subclass. Three abstract bases bind the second step to opening the column
 * chooser, the filter editor or the search panel, and concrete actions only supply constructors.
 * When no table view is returned, the click does nothing.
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
    /// Base of the actions that work on the table view of the grid shown in the action's lock
    /// scope (column chooser, filter editor, search panel). They change only the view, so they
    /// run on read-only items too.
    /// </summary>
    public abstract class GridTableViewActionBase : DirectActionBase
    {
        protected GridTableViewActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        public override void OnExecute()
        {
            // A fresh request is created on each click and kept, because the answer is read from
            // the same object after publishing.
            var request = new GetViewClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, true);

            // If nothing in this scope supplied a table view, TryGetTableView fails and the action
            // ends silently, with no alert.
            if (request.TryGetTableView(out var tableView))
            {
                OnExecute(tableView);
            }
        }

        /// <summary>
        /// Called only when TryGetTableView succeeded, with the view it returned.
        /// </summary>
        protected abstract void OnExecute(TableViewEx tableView);
    }

    public abstract class OpenColumnChooserActionTableViewBase : GridTableViewActionBase
    {
        protected OpenColumnChooserActionTableViewBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// Opens the chooser on the view found for this action's scope; the subclass does not
        /// choose the view.
        /// </summary>
        protected override void OnExecute(TableViewEx tableView) => tableView.ShowColumnChooser();
    }

    public abstract class OpenFilterEditorActionTableViewBase : GridTableViewActionBase
    {
        protected OpenFilterEditorActionTableViewBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        protected override void OnExecute(TableViewEx tableView) => tableView.ShowFilterEditor(null);
    }

    public abstract class OpenGridSearchActionTableViewBase : GridTableViewActionBase
    {
        protected OpenGridSearchActionTableViewBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        protected override void OnExecute(TableViewEx tableView) => tableView.ShowSearchPanel(true);
    }
}
