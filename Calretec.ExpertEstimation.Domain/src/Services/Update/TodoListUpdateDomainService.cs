/*
 * Replaces a project's to-do list items from a DTO and schedules the to-do list calculation.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.TodoList;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class TodoListUpdateDomainService : DomainServiceThatWritesAggregates, ITodoListUpdateDomainService
    {
        private readonly ITodoListRepository _todoListRepository;

        public TodoListUpdateDomainService(IUnitOfWork unitOfWork, ITodoListRepository todoListRepository):base(unitOfWork)
        {
            _todoListRepository = todoListRepository;
        }

        public void UpdateTodoListItems(Guid projectId, TodoListDto list)
        {
            var todoList = _todoListRepository.GetForWrite(projectId, UnitOfWork);
            var entities = list.Items.Select(item => new TodoListItem(
                item.DateEntered,
                item.Description,
                item.EnteredBy,
                item.RequiredByDate,
                item.CompletionDate,
                item.Responsibility,
                item.Priority,
                item.Comment
            ));

            todoList.SetItems(entities.ToArray());
            // Scheduling happens after SetItems, so the calculation is queued on the same unit of
            // work as the changed list.
            UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.TodoList);
        }
    }
}
