using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ToDo;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Extensions;

using static Calretec.ExpertEstimation.Client.ViewModels.TodoList.Operations.UpdateTodoListItemOperation;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Operations
{
    public class UpdateTodoListItemOperation : ReversibleOperationBase
    {
        /// <summary>
        /// Creates the inverse operation; its parameters come in the order lockScope, updates,
        /// undos.
        /// </summary>
        public delegate UpdateTodoListItemOperation Factory(Guid lockScope, List<UpdateTodoItemModel> updates, List<UpdateTodoItemModel> undos);

        private IClientEventBroker _clientEventBroker;
        private readonly Factory _updateOperationFactory;
        /// <summary>
        /// Both lists are kept as supplied and exposed read-only; OnExecute copies them with ToList
        /// when it builds the inverse.
        /// </summary>
        private readonly IReadOnlyList<UpdateTodoItemModel> _updates;
        private readonly IReadOnlyList<UpdateTodoItemModel> _undos;

        public UpdateTodoListItemOperation(IClientEventBroker clientEventBroker, Factory updateOperationFactory, Guid lockScope, List<UpdateTodoItemModel> updates, List<UpdateTodoItemModel> undos) : base(lockScope)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
            _updates = updates;
            _undos = undos;
        }

        public IReadOnlyList<UpdateTodoItemModel> Updates => _updates;

        public IReadOnlyList<UpdateTodoItemModel> Undos => _undos;

        public override ReversibleOperationResult OnExecute()
        {
            // Null or empty updates stop the operation and produce no inverse.
            if (_updates.IsNullOrEmpty())
            {
                return ReversibleOperationResult.Stop;
            }

            var todoItems = GetItems();

            foreach (var update in _updates)
            {
                // Items are matched by Id; an update matching no item is skipped silently, and if
                // Ids repeat the first match wins.
                var model = todoItems.FirstOrDefault(i => i.Id == update.Id);

                if (model != null)
                {
                    // Each field is tested with HasFlag, so an update whose Field combines
                    // Description and Priority sets both and leaves every other property
                    // untouched.
                    if (update.Field.HasFlag(ToDoListFields.Description))
                    {
                        model.Description = update.Description;
                    }

                    if (update.Field.HasFlag(ToDoListFields.Comment))
                    {
                        model.Comment = update.Comment;
                    }

                    if (update.Field.HasFlag(ToDoListFields.CompletionDate))
                    {
                        model.CompletionDate = update.CompletionDate;
                    }

                    if (update.Field.HasFlag(ToDoListFields.DateEntered))
                    {
                        model.DateEntered = update.DateEntered;
                    }

                    if (update.Field.HasFlag(ToDoListFields.EnteredBy))
                    {
                        model.EnteredBy = update.EnteredBy;
                    }


                    if (update.Field.HasFlag(ToDoListFields.Priority))
                    {
                        model.Priority = update.Priority;
                    }

                    if (update.Field.HasFlag(ToDoListFields.RequiredByDate))
                    {
                        model.RequiredByDate = update.RequiredByDate;
                    }

                    if (update.Field.HasFlag(ToDoListFields.Responsibility))
                    {
                        model.Responsibility = update.Responsibility;
                    }
                }
            }

            // The undos become the new operation's updates and the current updates become its
            // undos. It keeps the same lock scope.
            return new ReversibleOperationResult(_updateOperationFactory(LockScope, _undos.ToList(), _updates.ToList()));
        }

        /// <summary>
        /// Asks the broker for the items in this lock scope and copies the references into an
        /// array, so assignments in OnExecute change the live view models.
        /// </summary>
        private TodoListItemViewModel[] GetItems()
        {
            var getItemsRequest = new GetTodoListItemsClientRequest(LockScope);

            _clientEventBroker.PublishClientRequest(getItemsRequest);

            return getItemsRequest.Items.ToArray();
        }
    }
}
