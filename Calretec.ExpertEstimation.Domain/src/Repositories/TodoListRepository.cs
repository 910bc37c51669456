using System;
using Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// To-do list of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class TodoListRepository : SerialWriteAccessRepository<TodoList>, ITodoListRepository
    {
        public TodoListRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
