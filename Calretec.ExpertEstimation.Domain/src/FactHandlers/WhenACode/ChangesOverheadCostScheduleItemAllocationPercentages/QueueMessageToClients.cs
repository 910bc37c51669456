/*
 * Reacts to a change in overhead cost schedule item allocation percentages by queuing a message
 * for clients on the unit of work. The injected service builds overhead allocation DTOs from the
 * fact's codes. The message carries those DTOs with the project and code set ids.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.ChangesOverheadCostScheduleItemAllocationPercentages
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemCodeAllocationsPercentagesChanged>
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        public void Handle(OverheadCostScheduleItemCodeAllocationsPercentagesChanged fact)
        {
            // The overhead-specific service method and message type are used here, not the direct
            // cost ones.
            UnitOfWork.QueueMessage(new OverheadCostScheduleItemCodeAllocationsChangedMessage(fact.ProjectId, fact.CodeSetId, _codeAllocationDtoDomainService.GetOverheadCostScheduleItemAllocations(fact.Codes)));
        }
    }
}
