using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewActivators.TodoList
{
    /// <summary>
    /// Opens the to-do list with one item highlighted (e.g. a search or replace hit on the item's
    /// comment, description, responsibility or entered-by text).
    /// </summary>
    public class TodoListActivationContext : IHighlightByIdActivationContext
    {
        public TodoListActivationContext(Guid todoListItemId)
        {
            Id = todoListItemId;
        }

        /// <summary>
        /// The to-do list item to highlight.
        /// </summary>
        public Guid Id { get; }
    }
}
