/*
 * When overhead cost schedule items are removed, deletes the cost estimate each removed item
 * refers to, making one call per item through the overhead cost estimate deletion service.
 */
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.ItemsGetDeleted
{
    public class DeleteCostEstimate : EventHandlerBase,
        IHandle<OverheadCostScheduleItemsRemoved>,
        IHandleFacts
    {
        private readonly IOverheadCostEstimateDeletionDomainService _costEstimateDeletionDomainService;

        public DeleteCostEstimate(
            IOverheadCostEstimateDeletionDomainService costEstimateDeletionDomainService,
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
            _costEstimateDeletionDomainService = costEstimateDeletionDomainService;
        }

        public void Handle(OverheadCostScheduleItemsRemoved fact)
        {
            // Items are not deduplicated by cost estimate id, so two removed items sharing an
            // estimate lead to two removal calls for the same id.
            foreach (var item in fact.Items)
            {
                _costEstimateDeletionDomainService.RemoveCostEstimate(fact.ProjectId, item.CostEstimateId);
            }
        }
    }
}
