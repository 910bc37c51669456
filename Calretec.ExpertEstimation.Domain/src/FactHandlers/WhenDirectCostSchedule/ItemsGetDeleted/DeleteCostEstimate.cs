/*
 * When direct cost schedule items are removed, this handler deletes each item's cost estimate
 * through the cost estimate deletion service, one call per removed item.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    public class DeleteCostEstimate : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        private readonly IDirectCostEstimateDeletionDomainService _costEstimateDeletionDomainService;

        public DeleteCostEstimate(IDirectCostEstimateDeletionDomainService costEstimateDeletionDomainService, IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _costEstimateDeletionDomainService = costEstimateDeletionDomainService;
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            // No ids are filtered out first: an empty fact makes no calls, and items that share a
            // CostEstimateId each trigger a separate removal call.
            foreach (var removedItem in fact.Items)
            {
                _costEstimateDeletionDomainService.RemoveCostEstimate(fact.ProjectId, removedItem.CostEstimateId);
            }
        }
    }
}
