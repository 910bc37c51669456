/*
 * Passes the project id and the whole list of removed direct cost schedule items to the update
 * service in one call, which removes the hidden allocations tied to those items.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    public class RemoveTheItemsFromHiddenAllocations : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        private readonly IDirectCostScheduleItemUpdateDomainService _directCostScheduleItemUpdateDomainService;

        public RemoveTheItemsFromHiddenAllocations(IUnitOfWork unitOfWork, IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService) : base(unitOfWork)
        {
            _directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            // No filtering happens here; the service gets the fact's items exactly as they arrive.
            _directCostScheduleItemUpdateDomainService.RemoveHiddenAllocationsForDeletedScheduleItems(
                fact.ProjectId,
                    fact.Items);
        }
    }
}
