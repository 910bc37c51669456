/*
 * Removes the calculation result of one overhead cost estimate. The project's results aggregate is
 * fetched for write under the unit of work held by the base service, and whatever the aggregate
 * returns from the removal goes back to the caller.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    /// <summary>
    /// Removes the calculation result of one overhead cost estimate from the project's calculation results
    /// aggregate.
    /// </summary>
    public class OverheadCostEstimateCalculationResultDeletionDomainService : DomainServiceThatWritesAggregates, IOverheadCostEstimateCalculationResultDeletionDomainService
    {
        private readonly IOverheadCostEstimateCalculationResultsAggregateRepository _costEstimateCalculationResultsAggregateRepository;

        public OverheadCostEstimateCalculationResultDeletionDomainService(
            IUnitOfWork unitOfWork,
            IOverheadCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregateRepository) : base(unitOfWork)
        {
            _costEstimateCalculationResultsAggregateRepository = costEstimateCalculationResultsAggregateRepository;
        }

        public ICostEstimateCalculationResult RemoveCostEstimateCalculationResult(Guid projectId, Guid costEstimateId)
        {
            // The aggregate is looked up by project id, not by cost estimate id. The estimate id
            // only picks which result inside it is removed. The unit of work passed here is the
            // one given to the base service.
            var costEstimate = _costEstimateCalculationResultsAggregateRepository.GetForWrite(projectId, UnitOfWork);

            return costEstimate.RemoveCostEstimateResult(costEstimateId);
        }
    }
}
