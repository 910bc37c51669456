/*
 * Removes a deleted project's resource schedule by calling the resource schedule repository's
 * Delete with the ProjectDeleted fact's ProjectId and the shared unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheResourceSchedule : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public DeleteTheResourceSchedule(IUnitOfWork unitOfWork, IResourceScheduleRepository resourceScheduleRepository)
            : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        /// <summary>
        /// Only the project id keys the delete; nothing else in the fact is read.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _resourceScheduleRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
