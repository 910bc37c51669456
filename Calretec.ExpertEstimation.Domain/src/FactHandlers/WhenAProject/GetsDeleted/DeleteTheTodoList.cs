using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    /// <summary>
    /// Represents the fact handler which deletes the todo list.
    /// </summary>
    public class DeleteTheTodoList : EventHandlerBase,
        IHandle<ProjectDeleted>
    {
        #region Fields

        /// <summary>
        /// Represents the todoList repository.
        /// </summary>
        private readonly ITodoListRepository _todoListRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of DeleteTheTodoList with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        /// <param name="todoListRepository">Represents the <see cref="ITodoListRepository"/>.</param>
        public DeleteTheTodoList(IUnitOfWork unitOfWork, ITodoListRepository todoListRepository)
            : base(unitOfWork)
        {
            // The repository is kept only for the single delete in Handle.
            _todoListRepository = todoListRepository;
        }

        #endregion

        #region IHandle<ProjectDeleted> Members

        /// <summary>
        /// Handles the specified project deleted fact.
        /// </summary>
        /// <param name="fact">Represents the project deleted fact.</param>
        public void Handle(ProjectDeleted fact)
        {
            _todoListRepository.Delete(fact.ProjectId, UnitOfWork);
        }

        #endregion
    }
}
