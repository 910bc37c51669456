/*
 * Adds cost estimates to a project's cost-estimate aggregate, which both methods load for write
 * through the shared unit of work. CreateCostEstimate builds a new estimate from a calculation
 * mode and what it represents, and returns it as an updatable estimate. AddCostEstimate attaches
 * an estimate the caller already built and reports success as a boolean.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class CostEstimateCreationDomainService : DomainServiceThatWritesAggregates, IDirectCostEstimateCreationDomainService
    {
        private readonly IDirectCostEstimateAggregateRepository _costEstimateAggregateRepository;
      
        public CostEstimateCreationDomainService(IUnitOfWork unitOfWork, IDirectCostEstimateAggregateRepository costEstimateAggregateRepository)
            : base(unitOfWork)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
        }

        public IUpdatableCostEstimate CreateCostEstimate(Guid projectId, CostEstimateCalculationMode costEstimateMode, EstimateRepresents costEstimateRepresents)
        {
            var costEstimateAggregate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);
            var costEstimate = new CostEstimate(costEstimateMode, costEstimateRepresents);
            costEstimateAggregate.AddCostEstimate(costEstimate);

            return costEstimate;
        }

        public bool AddCostEstimate(Guid projectId, CostEstimate costEstimate)
        {
            // A null estimate returns false before the aggregate is loaded, so nothing is read or
            // changed.
            if (costEstimate == null)
                return false;

            var costEstimateAggregate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);
            costEstimateAggregate.AddCostEstimate(costEstimate);

            return true;
        }
    }
}
