/*
 * Deletes the spread groups of a deleted project via the spread groups repository's Delete, given
 * the ProjectDeleted fact's ProjectId and the inherited unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheSpreadGroups : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;

        public DeleteTheSpreadGroups(IUnitOfWork unitOfWork, ISpreadGroupsRepository spreadGroupsRepository)
            : base(unitOfWork)
        {
            _spreadGroupsRepository = spreadGroupsRepository;
        }

        /// <summary>
        /// Runs regardless of whether the project has any spread groups.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _spreadGroupsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
