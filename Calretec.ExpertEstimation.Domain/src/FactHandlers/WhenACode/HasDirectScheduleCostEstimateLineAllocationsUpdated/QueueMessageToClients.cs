/*
 * For a DirectScheduleCostEstimateLineAllocationsUpdated fact, asks the DTO service for direct
 * schedule cost estimate line allocations built from the fact's codes. It queues a
 * DirectScheduleCostEstimateLineAllocationsUpdatedMessage carrying them on the inherited
 * UnitOfWork. The constructor takes the DTO service before the unit of work, unlike the cost
 * schedule item handlers.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasDirectScheduleCostEstimateLineAllocationsUpdated
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<DirectScheduleCostEstimateLineAllocationsUpdated>,
        IHandleFacts
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationsDtoDomainService;

        public QueueMessageToClients(ICodeAllocationDtoDomainService codeAllocationsDtoDomainService,
            IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeAllocationsDtoDomainService = codeAllocationsDtoDomainService;
        }

        /// <summary>
        /// Nothing is queued if building the DTOs throws, since that happens while the message's
        /// constructor arguments are evaluated.
        /// </summary>
        public void Handle(DirectScheduleCostEstimateLineAllocationsUpdated fact)
        {
            UnitOfWork.QueueMessage(
                new DirectScheduleCostEstimateLineAllocationsUpdatedMessage(fact.ProjectId, fact.CodeSetId,
                    _codeAllocationsDtoDomainService.GetDirectScheduleCostEstimateLineAllocations(fact.Codes)));
        }
    }
}
