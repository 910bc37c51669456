/*
 * Creates an empty calculation result for a cost estimate and registers it in the project's
 * calculation-results aggregate. The aggregate is fetched for writing through the shared unit of
 * work before anything is added. The new result object is returned to the caller.
 */
using System;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class OverheadCostEstimateCalculationResultCreationDomainService : DomainServiceThatWritesAggregates,
        IOverheadCostEstimateCalculationResultCreationDomainService
    {
        private readonly IOverheadCostEstimateCalculationResultsAggregateRepository
            _costEstimateCalculationResultsAggregateRepository;

        public OverheadCostEstimateCalculationResultCreationDomainService(IUnitOfWork unitOfWork,
            IOverheadCostEstimateCalculationResultsAggregateRepository
                costEstimateCalculationResultsAggregateRepository) : base(unitOfWork)
        {
            _costEstimateCalculationResultsAggregateRepository = costEstimateCalculationResultsAggregateRepository;
        }

        public ICostEstimateCalculationResult CreateCostEstimateCalculationResult(Guid projectId, Guid costEstimateId)
        {
            // The aggregate must be obtained for writing before AddCostEstimateResult is called on
            // it.
            var calculationResultsAggregate =
                _costEstimateCalculationResultsAggregateRepository.GetForWrite(projectId, UnitOfWork);

            // The result starts with empty resource and matrix item usage, a null third argument
            // and both decimals at zero. Its Id is set to costEstimateId, so the result and the
            // estimate share one key.
            var calculationResult = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, 0m, 0m)
                {Id = costEstimateId};
            calculationResultsAggregate.AddCostEstimateResult(calculationResult);

            return calculationResult;
        }
    }
}
