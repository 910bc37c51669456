using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.TodoList;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.ToDoList;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.TodoList
{
    [Calculates(ScheduledCalculationType.TodoList)]
    public class TodoListCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
    {
        private readonly ITodoListRepository _todoListRepository;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        /// <summary>
        /// This clock is read once per calculation to derive today's date.
        /// </summary>
        private readonly Func<DateTimeOffset> _now;

        public TodoListCalculatorDomainService(IUnitOfWork unitOfWork, ITodoListRepository todoListRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService, Func<DateTimeOffset> now) :
            base(unitOfWork)
        {
            _todoListRepository = todoListRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _now = now;
        }

        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            // Only the date part is used, so an item required by today is not overdue. With today
            // the 10th, a date of the 9th is overdue and the 10th is not.
            var today = _now().Date;
            var todoList = _todoListRepository.GetForWrite(scheduledCalculationContext.ProjectId, UnitOfWork);

            var incompleteTodoList = todoList.Items.Where(item => !item.CompletionDate.HasValue);

            var overdueTodoList = incompleteTodoList.Where(item => (item.RequiredByDate < today)).ToArray();

            var notOverdueTodoList = incompleteTodoList.Except(overdueTodoList).ToArray();
            
            List<ProjectMessage> projectMessages = new List<ProjectMessage>();
            // A message is added only for a non-zero count. With nothing outstanding the list
            // stays empty, and an empty array is still handed to the replacement.
            if (notOverdueTodoList.Length > 0)
            {
                projectMessages.Add(new ToDoListIncompleteNotOverdueItemsProjectMessage(notOverdueTodoList.Length, scheduledCalculationContext.ProjectId));
            }
            
            if (overdueTodoList.Length > 0)
            {
                projectMessages.Add(new ToDoListIncompleteOverdueItemsProjectMessage(overdueTodoList.Length, scheduledCalculationContext.ProjectId));
            }


            // The replacement is handed to the unit of work rather than run here. The closure
            // reads projectMessages, which is complete by this point.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(scheduledCalculationContext.ProjectId, ProjectMessageSource.TodoList, projectMessages.ToArray());
            });    
            
            
            DomainFacts.Raise(new TodoListEvaluated(scheduledCalculationContext.ProjectId));
        }
    }
}
