/*
 * Returns a project's to-do list by reading it from the repository and wrapping it in a response
 * DTO.
 */
using System;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.TodoList;
using Calretec.ExpertEstimation.Dtos.TodoList.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class TodoListQueryDomainService : DomainService, ITodoListQueryDomainService
    {
        private readonly ITodoListRepository _todoListRepository;

        public TodoListQueryDomainService(ITodoListRepository todoListRepository)
        {
            _todoListRepository = todoListRepository;
        }

        public GetToDoListResponse GetTodoList(Guid projectId)
        {
            var result = _todoListRepository.GetForRead(projectId);
            var response = new GetToDoListResponse()
            {
                TodoListDto = new TodoListDto(result)
            };

            return response;
        }
    }
}
