/*
 * Shared base for to-do list actions that change the list's rows. It adds a refusal while the grid
 * is being edited to the reasons from the editing-aware base. It also gives subclasses
 * GetLineItems, which gets the row collection by publishing a request on the event broker and
 * reading back what a handler filled in.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using System.Collections.Generic;
    using ClientInfrastructure.Actions;
    using Calretec.ExpertEstimation.Client.Properties;
    using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
    using Calretec.ExpertEstimation.Security;
    using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

    public abstract class TodoListItemActionBase : IsEditingAwareDirectActionBase
    {
        private readonly IClientEventBroker _clientEventBroker;

        protected TodoListItemActionBase(
            ISecurityProvider securityProvider,
            IClientEventBroker clientEventBroker,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var returnValue in base.CanExecuteFailedReasons)
                {
                    yield return returnValue;
                }

                // Blocks row changes while a grid edit is in progress. This check is separate from
                // any edit-mode requirement a subclass sets.
                if (RibbonActionStateContext.TheGridIsBeingEdited)
                {
                    yield return Resources.CantModifyToDoListWhileEditing;
                }
            }
        }

        protected ICollection<TodoListItemViewModel> GetLineItems()
        {
            // Items is read right after publishing, so it must be filled in during the publish
            // call. RemoveTodoListItemAction removes rows directly from the collection this
            // returns.
            var request = new GetLineItemsClientRequest<TodoListItemViewModel>(LockScope);
            _clientEventBroker.PublishClientRequest(request);
            return request.Items;
        }
    }
}
