using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// Creates the empty to-do list for a project while it is being created, even though the file
    /// sits with the created handlers.
    /// </summary>
    [AggregateCreator(typeof(TodoList))]
    public class CreateTheTodoList : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly ITodoListRepository _todoListRepository;

        public CreateTheTodoList(IUnitOfWork unitOfWork, ITodoListRepository todoListRepository) : base(unitOfWork)
        {
            _todoListRepository = todoListRepository;
        }

        /// <summary>
        /// Shared by the aggregate-creator path and the fact handler so both build the same empty
        /// list.
        /// </summary>
        public void Create(Guid projectId)
        {
            _todoListRepository.Add(new TodoList(projectId), UnitOfWork);
        }

        public void Handle(ProjectBeingCreated fact)
        {
            // Uses the project id from the being-created fact, before any created fact follows.
            Create(fact.ProjectId);
        }
    }
}
