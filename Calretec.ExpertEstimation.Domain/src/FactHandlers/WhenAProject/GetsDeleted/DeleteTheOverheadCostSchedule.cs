/*
 * Removes the overhead cost schedule of a deleted project: Handle takes the ProjectDeleted fact
 * and calls the schedule repository's Delete with its ProjectId and the unit of work kept by
 * EventHandlerBase.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheOverheadCostSchedule : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public DeleteTheOverheadCostSchedule(IUnitOfWork unitOfWork, IOverheadCostScheduleRepository overheadCostScheduleRepository)
            : base(unitOfWork)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        /// <summary>
        /// Runs unconditionally; there is no existence check first.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _overheadCostScheduleRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
