/*
 * Sends the current project's whole to-do list to the update domain service inside ExecuteWork and
 * replies with an empty response.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.TodoList.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// Stores the current context's project to-do list, sent whole.
    /// </summary>
    public class TodoListCommandService : CommandServiceBase, ITodoListCommandService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ITodoListUpdateDomainService _todoListUpdateDomainService;

        public TodoListCommandService(Func<IUnitOfWork> unitOfWorkFactory,
                                      ILockManager lockManager,
                                      ICurrentContext currentContext,
                                      ITodoListUpdateDomainService todoListUpdateDomainService) : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _todoListUpdateDomainService = todoListUpdateDomainService;
        }

        public UpdateToDoListItemsResponse UpdateTodoListItems(UpdateToDoListItemsRequest request)
        {
            // ExecuteWork's return value is discarded. Whatever the domain service returns, the
            // caller receives a new, empty UpdateToDoListItemsResponse.
            ExecuteWork(() => _todoListUpdateDomainService.UpdateTodoListItems(_currentContext.ProjectId, request.ToDoList));
            return new UpdateToDoListItemsResponse();
        }
    }
}
