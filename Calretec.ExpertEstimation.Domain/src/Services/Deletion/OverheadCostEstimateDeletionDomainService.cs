/*
 * Removes one overhead cost estimate from a project. The project's cost estimate aggregate is
 * fetched for write under the base service's unit of work, and the removed estimate is returned to
 * the caller.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    /// <summary>
    /// Removes one overhead cost estimate from the project's overhead cost estimate aggregate.
    /// </summary>
    public class OverheadCostEstimateDeletionDomainService : DomainServiceThatWritesAggregates, IOverheadCostEstimateDeletionDomainService
    {
        private readonly IOverheadCostEstimateAggregateRepository _costEstimateAggregateRepository;

        public OverheadCostEstimateDeletionDomainService(
            IUnitOfWork unitOfWork,
            IOverheadCostEstimateAggregateRepository costEstimateAggregateRepository) : base(unitOfWork)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
        }

        public ICostEstimate RemoveCostEstimate(Guid projectId, Guid costEstimateId)
        {
            // The whole project aggregate is fetched by project id; costEstimateId only selects
            // the estimate removed from it.
            var costEstimate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);

            return costEstimate.RemoveCostEstimate(costEstimateId);
        }
    }
}
