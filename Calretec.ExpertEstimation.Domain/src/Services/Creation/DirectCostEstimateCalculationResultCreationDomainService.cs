/*
 * Creates the calculation-result entry for one cost estimate in a project. The project's
 * calculation-results aggregate is loaded for write through the shared unit of work. A result is
 * built with new resource and matrix-item usage objects, a null and two zero decimals, then added
 * to the aggregate and returned.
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
    public class DirectCostEstimateCalculationResultCreationDomainService : DomainServiceThatWritesAggregates, IDirectCostEstimateCalculationResultCreationDomainService
    {
        private readonly IDirectCostEstimateCalculationResultsAggregateRepository _costEstimateCalculationResultsAggregateRepository;

        public DirectCostEstimateCalculationResultCreationDomainService(IUnitOfWork unitOfWork, IDirectCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregateRepository)
            : base(unitOfWork)
        {
            _costEstimateCalculationResultsAggregateRepository = costEstimateCalculationResultsAggregateRepository;
        }

        public ICostEstimateCalculationResult CreateCostEstimateCalculationResult(Guid projectId, Guid costEstimateId)
        {
            var costEstimateCalculationResults = _costEstimateCalculationResultsAggregateRepository.GetForWrite(projectId, UnitOfWork);
            // The result's Id is set to the cost estimate's id rather than a fresh one, so the
            // result shares its estimate's id.
            var result = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, 0m, 0m)
            {
                Id = costEstimateId
            };
            costEstimateCalculationResults.AddCostEstimateResult(result);

            return result;
        }
    }
}
