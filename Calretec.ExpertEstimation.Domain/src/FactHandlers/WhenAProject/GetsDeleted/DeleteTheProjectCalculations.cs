/*
 * Deletes the project calculations of a deleted project by passing the ProjectDeleted fact's
 * ProjectId and the inherited unit of work to the project calculations repository.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheProjectCalculations : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IProjectCalculationsRepository _projectCalculationsRepository;

        public DeleteTheProjectCalculations(IUnitOfWork unitOfWork, IProjectCalculationsRepository projectCalculationsRepository)
            : base(unitOfWork)
        {
            _projectCalculationsRepository = projectCalculationsRepository;
        }

        /// <summary>
        /// Expression-bodied: one repository call per ProjectDeleted fact.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _projectCalculationsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
