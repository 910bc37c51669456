/*
 * Clears the overhead cost estimate calculation results aggregate for a deleted project; on
 * ProjectDeleted it calls Delete on the aggregate repository from the CalculationResults
 * repositories namespace, keyed by ProjectId and tied to the inherited unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheOverheadCostEstimateCalculationResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IOverheadCostEstimateCalculationResultsAggregateRepository _costEstimateCalculationResultsAggregateRepository;

        public DeleteTheOverheadCostEstimateCalculationResults(IUnitOfWork unitOfWork, IOverheadCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregateRepository)
            : base(unitOfWork)
        {
            _costEstimateCalculationResultsAggregateRepository = costEstimateCalculationResultsAggregateRepository;
        }

        /// <summary>
        /// Single expression body: one Delete per fact, with no read beforehand.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _costEstimateCalculationResultsAggregateRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
