/*
 * Deletes the stored result of a deleted project, passing the ProjectDeleted fact's ProjectId
 * together with the inherited unit of work to the project result repository.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheProjectResult : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IProjectResultRepository _projectResultRepository;

        public DeleteTheProjectResult(IUnitOfWork unitOfWork, IProjectResultRepository projectResultRepository)
            : base(unitOfWork)
        {
            _projectResultRepository = projectResultRepository;
        }

        /// <summary>
        /// One Delete call per fact; nothing else in the fact is used.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _projectResultRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
