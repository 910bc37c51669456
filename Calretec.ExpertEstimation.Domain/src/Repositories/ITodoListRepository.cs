using Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ITodoListRepository : ISerialWriteAccessRepository<TodoList>
    {
    }
}
