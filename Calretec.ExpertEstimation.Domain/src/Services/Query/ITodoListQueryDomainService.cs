/*
 * Declares one query that returns a GetToDoListResponse for a given project id.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    using Calretec.ExpertEstimation.Dtos.TodoList.Query;
    using System;

    public interface ITodoListQueryDomainService
    {
        GetToDoListResponse GetTodoList(Guid projectId);
    }
}
