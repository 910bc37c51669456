using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.TodoList;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.TodoList;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTodoList.ItemsChange
{
    public class QueueMessageToClients: MessageQueueingEventHandler<TodoListChanged, TodoListChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        protected override TodoListChangedMessage CreateMessage(TodoListChanged fact)
        {
            // Each call builds a new message and a new DTO, so every queued message gets its own
            // instances.
            return new TodoListChangedMessage(fact.ProjectId, new TodoListDto(fact.TodoList));
        }
    }
}
