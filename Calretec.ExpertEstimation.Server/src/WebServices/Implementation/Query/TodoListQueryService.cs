/*
 * Returns the to-do list of the current project by handing its project id to the to-do list query
 * domain service.
 */
using Calretec.ExpertEstimation.Dtos.TodoList.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
	public class TodoListQueryService : ITodoListQueryService
	{
		private readonly ICurrentContext _currentContext;
		private readonly ITodoListQueryDomainService _todoListQueryDomainService;

		public TodoListQueryService(ICurrentContext currentContext, ITodoListQueryDomainService todoListQueryDomainService)
		{
			_currentContext = currentContext;
			_todoListQueryDomainService = todoListQueryDomainService;
		}

		/// <summary>
		/// The request is not read, and the domain service builds the response object itself.
		/// </summary>
		public GetToDoListResponse GetTodoList(GetToDoListRequest request)
		{
			return _todoListQueryDomainService.GetTodoList(_currentContext.ProjectId);
		}
	}
}
