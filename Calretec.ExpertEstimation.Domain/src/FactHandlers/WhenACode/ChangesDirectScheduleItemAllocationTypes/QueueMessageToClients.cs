/*
 * Reacts to a change in direct schedule item allocation types by queuing a message for clients on
 * the unit of work. The injected DTO service turns the fact's codes into direct cost allocation
 * DTOs. The message carries those DTOs with the project and code set ids.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.ChangesDirectScheduleItemAllocationTypes
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeDirectScheduleItemAllocationsTypesChanged>
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        public void Handle(CodeDirectScheduleItemAllocationsTypesChanged fact)
        {
            // This uses the same message type as the percentage-change handler, so clients receive
            // a type change in the same shape.
            UnitOfWork.QueueMessage(new DirectCostScheduleItemCodeAllocationsChangedMessage(fact.ProjectId, fact.CodeSetId, _codeAllocationDtoDomainService.GetDirectCostScheduleItemAllocations(fact.Codes)));
        }
    }
}
