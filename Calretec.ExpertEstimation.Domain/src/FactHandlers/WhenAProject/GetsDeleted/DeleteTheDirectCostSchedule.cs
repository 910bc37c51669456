/*
 * Handles ProjectDeleted by deleting the direct cost schedule belonging to the deleted project's
 * id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheDirectCostSchedule : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public DeleteTheDirectCostSchedule(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository) : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The repository receives the project id and the handler's unit of work.
            _directCostScheduleRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
