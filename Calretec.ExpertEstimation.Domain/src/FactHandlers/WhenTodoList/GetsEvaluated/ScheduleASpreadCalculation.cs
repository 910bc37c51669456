using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.TodoList;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTodoList.GetsEvaluated
{
    public class ScheduleASpreadCalculation : EventHandlerBase, IHandle<TodoListEvaluated>
    {
        public ScheduleASpreadCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
        
        public void Handle(TodoListEvaluated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Spread);
        }
    }
}
