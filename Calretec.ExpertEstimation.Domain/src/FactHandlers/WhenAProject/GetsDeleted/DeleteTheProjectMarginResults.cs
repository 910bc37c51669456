/*
 * Removes the margin results stored for a project once a ProjectDeleted fact is handled, via one
 * Delete call on the margin results repository keyed by ProjectId.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheProjectMarginResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IMarginResultsRepository _marginResultsRepository;

        public DeleteTheProjectMarginResults(IUnitOfWork unitOfWork, IMarginResultsRepository marginResultsRepository)
            : base(unitOfWork)
        {
            _marginResultsRepository = marginResultsRepository;
        }

        /// <summary>
        /// UnitOfWork comes from EventHandlerBase, set from the constructor's argument.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _marginResultsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
