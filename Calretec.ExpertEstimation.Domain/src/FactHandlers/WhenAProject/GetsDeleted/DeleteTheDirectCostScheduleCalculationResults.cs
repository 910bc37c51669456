/*
 * Handles ProjectDeleted by deleting the direct cost schedule calculation results stored for the
 * deleted project's id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheDirectCostScheduleCalculationResults : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;

        public DeleteTheDirectCostScheduleCalculationResults(IUnitOfWork unitOfWork, IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository) : base(unitOfWork)
        {
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The results are deleted by project id alone, with no read beforehand, and the
            // handler's unit of work is passed alongside.
            _directCostScheduleCalculationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
