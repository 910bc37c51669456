/*
 * Reacts to a change in direct cost schedule item allocation percentages by queuing a message for
 * clients on the unit of work. The injected DTO service turns the fact's codes into allocation
 * DTOs. The message carries those DTOs together with the project and code set ids.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.ChangesDirectCostScheduleItemAllocationPercentages
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeDirectScheduleItemAllocationsPercentagesChanged>
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        public void Handle(CodeDirectScheduleItemAllocationsPercentagesChanged fact)
        {
            // The allocations are built from the codes in the fact, so the message carries only
            // the codes that changed.
            UnitOfWork.QueueMessage(new DirectCostScheduleItemCodeAllocationsChangedMessage(fact.ProjectId, fact.CodeSetId, _codeAllocationDtoDomainService.GetDirectCostScheduleItemAllocations(fact.Codes)));
        }
    }
}
