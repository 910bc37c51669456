/*
 * Handles DirectCostScheduleItemCodeAllocationsRemoved by turning the fact's codes into direct
 * cost schedule item allocation DTOs. The result goes on the UnitOfWork queue as a
 * DirectCostScheduleItemCodeAllocationsChangedMessage for the fact's project and code set, so
 * removals produce the same message type as additions.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasDirectCostScheduleItemAllocationRemoved
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<DirectCostScheduleItemCodeAllocationsRemoved>,
        IHandleFacts
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork,
            ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        /// <summary>
        /// The DTO service is called with the fact's Codes before the message is created and
        /// queued.
        /// </summary>
        public void Handle(DirectCostScheduleItemCodeAllocationsRemoved fact)
        {
            UnitOfWork.QueueMessage(
                new DirectCostScheduleItemCodeAllocationsChangedMessage(fact.ProjectId, fact.CodeSetId,
                    _codeAllocationDtoDomainService.GetDirectCostScheduleItemAllocations(fact.Codes)));
        }
    }
}
