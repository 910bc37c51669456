/*
 * Hands a direct cost schedule removal over to the overhead schedule update service, so that
 * overhead allocations tied to the deleted items are removed for the project.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    public class RemoveTheItemsFromOverheadAllocations : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        private readonly IOverheadCostScheduleItemUpdateDomainService _overheadCostScheduleItemUpdateDomainService;

        public RemoveTheItemsFromOverheadAllocations(IUnitOfWork unitOfWork,
            IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService) : base(unitOfWork)
        {
            _overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            // The overhead service receives direct schedule items, the full list from the fact in
            // a single call rather than one call per item.
            _overheadCostScheduleItemUpdateDomainService.RemoveAllocationsForDeletedScheduleItems(
                fact.ProjectId,
                    fact.Items);
        }
    }
}
