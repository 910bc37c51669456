/*
 * Removes the spread results of a deleted project by passing the ProjectDeleted fact's ProjectId
 * and the shared unit of work to the spread results repository's Delete.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheSpreadResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly ISpreadResultsRepository _spreadResultsRepository;

        public DeleteTheSpreadResults(IUnitOfWork unitOfWork, ISpreadResultsRepository spreadResultsRepository)
            : base(unitOfWork)
        {
            _spreadResultsRepository = spreadResultsRepository;
        }

        /// <summary>
        /// A single repository call; the handler keeps no state besides the injected repository.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _spreadResultsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
