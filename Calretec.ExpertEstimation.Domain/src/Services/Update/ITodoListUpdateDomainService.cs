using Calretec.ExpertEstimation.Dtos.TodoList;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Stores the to-do list of a project.
    /// </summary>
    public interface ITodoListUpdateDomainService
    {
        /// <summary>
        /// Takes the whole list in one call.
        /// </summary>
        void UpdateTodoListItems(Guid projectId, TodoListDto list);
    }
}
