using System;
using Calretec.ExpertEstimation.Client.ViewModels.TodoList;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ToDo
{
    /// <summary>
    /// Scoped by lock scope. Items is null until assigned.
    /// </summary>
    public class GetTodoListItemsClientRequest : ScopedClientRequestBase
    {
        public GetTodoListItemsClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public TodoListItemViewModel[] Items { get; set; }
    }
}
