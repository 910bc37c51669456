/*
 * Adds cost estimates to a project's cost estimate aggregate, which is fetched for writing through
 * the shared unit of work. CreateCostEstimate builds a new estimate from a calculation mode and
 * what it represents, then returns it. AddCostEstimate takes an estimate that already exists and
 * returns a bool that says whether it was added.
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
    public class OverheadCostEstimateCreationDomainService : DomainServiceThatWritesAggregates, IOverheadCostEstimateCreationDomainService
    {
        private readonly IOverheadCostEstimateAggregateRepository _costEstimateAggregateRepository;

        public OverheadCostEstimateCreationDomainService(
            IUnitOfWork unitOfWork,
            IOverheadCostEstimateAggregateRepository costEstimateAggregateRepository) : base(unitOfWork)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
        }

        public IUpdatableCostEstimate CreateCostEstimate(Guid projectId,
            CostEstimateCalculationMode costEstimateMode, EstimateRepresents costEstimateRepresents)
        {
            var aggregate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);

            var costEstimate = new CostEstimate(costEstimateMode, costEstimateRepresents);

            aggregate.AddCostEstimate(costEstimate);
            // The same instance that was placed in the aggregate is returned, typed as
            // IUpdatableCostEstimate.
            return costEstimate;
        }
        public bool AddCostEstimate(Guid projectId, CostEstimate costEstimate)
        {
            // A null estimate returns false before the aggregate is fetched, so nothing is loaded
            // or changed.
            if (costEstimate == null)
            {
                return false;
            }
            var aggregate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);

            aggregate.AddCostEstimate(costEstimate);
            return true;
        }
    }
}
