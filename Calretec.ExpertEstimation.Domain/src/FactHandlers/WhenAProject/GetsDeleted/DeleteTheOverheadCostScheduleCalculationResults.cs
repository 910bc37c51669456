/*
 * On ProjectDeleted, deletes the overhead cost schedule calculation results for that project
 * through their repository, passing ProjectId and the shared unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheOverheadCostScheduleCalculationResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        /// <summary>
        /// Holds the IOverheadCostScheduleCalculationResultsRepository passed to the constructor;
        /// Handle is its only caller here.
        /// </summary>
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostCalculationResultsRepository;

        public DeleteTheOverheadCostScheduleCalculationResults(IUnitOfWork unitOfWork, IOverheadCostScheduleCalculationResultsRepository overheadCostCalculationResultsRepository)
            : base(unitOfWork)
        {
            _overheadCostCalculationResultsRepository = overheadCostCalculationResultsRepository;
        }

        public void Handle(ProjectDeleted fact) => _overheadCostCalculationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
