/*
 * When group resource cost estimate line allocations are updated, builds the matching allocation
 * DTOs from the fact's codes. It queues them on the UnitOfWork inherited from EventHandlerBase as
 * a GroupResourceCostEstimateLineAllocationsUpdatedMessage, with the fact's project and code set
 * ids.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasGroupResourceCostEstimateLineAllocationsUpdated
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<GroupResourceCostEstimateLineAllocationsUpdated>,
        IHandleFacts
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public QueueMessageToClients(ICodeAllocationDtoDomainService codeAllocationDtoDomainService,
            IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        /// <summary>
        /// The message is created and queued in one expression; the handler has no other side
        /// effects.
        /// </summary>
        public void Handle(GroupResourceCostEstimateLineAllocationsUpdated fact)
        {
            UnitOfWork.QueueMessage(
                new GroupResourceCostEstimateLineAllocationsUpdatedMessage(fact.ProjectId, fact.CodeSetId,
                    _codeAllocationDtoDomainService.GetGroupResourceCostEstimateLineAllocations(fact.Codes)));
        }
    }
}
