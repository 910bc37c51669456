/*
 * Handles ProjectDeleted by deleting the direct cost estimate calculation results aggregate for
 * the deleted project's id. The repository comes from the calculation results repository
 * namespace.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheDirectCostEstimateCalculationResults : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly IDirectCostEstimateCalculationResultsAggregateRepository _costEstimateCalculationResultsAggregateRepository;

        public DeleteTheDirectCostEstimateCalculationResults(IUnitOfWork unitOfWork, IDirectCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregateRepository) : base(unitOfWork)
        {
            _costEstimateCalculationResultsAggregateRepository = costEstimateCalculationResultsAggregateRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // Only the project id and the handler's unit of work are passed, so no results are
            // loaded first.
            _costEstimateCalculationResultsAggregateRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
