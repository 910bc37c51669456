/*
 * Removes one cost estimate from a project by loading the project's cost estimate aggregate for
 * writing through the unit of work and delegating to its RemoveCostEstimate.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class DirectCostEstimateDeletionDomainService : DomainServiceThatWritesAggregates, IDirectCostEstimateDeletionDomainService
    {
        private readonly IDirectCostEstimateAggregateRepository _costEstimateAggregateRepository;

        public DirectCostEstimateDeletionDomainService(
            IUnitOfWork unitOfWork,
            IDirectCostEstimateAggregateRepository costEstimateAggregateRepository) : base(unitOfWork)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
        }

        public ICostEstimate RemoveCostEstimate(Guid projectId, Guid costEstimateId)
        {
            // The load is per project; the estimate id is resolved only inside the aggregate, and
            // its result is passed back unchanged.
            var costEstimate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);

            return costEstimate.RemoveCostEstimate(costEstimateId);
        }
    }
}
