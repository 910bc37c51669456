/*
 * Handles OverheadCostScheduleItemCodeAllocationsAdded by converting the fact's codes into
 * overhead cost schedule item allocation DTOs. It queues them on the inherited UnitOfWork as an
 * OverheadCostScheduleItemCodeAllocationsChangedMessage for the fact's project and code set.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasOverheadCostScheduleItemAllocationAdded
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<OverheadCostScheduleItemCodeAllocationsAdded>,
        IHandleFacts
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork,
            ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        /// <summary>
        /// Message construction and queuing share one expression, so a failure while building the
        /// DTOs leaves the queue untouched.
        /// </summary>
        public void Handle(OverheadCostScheduleItemCodeAllocationsAdded fact)
        {
            UnitOfWork.QueueMessage(
                new OverheadCostScheduleItemCodeAllocationsChangedMessage(fact.ProjectId, fact.CodeSetId,
                    _codeAllocationDtoDomainService.GetOverheadCostScheduleItemAllocations(fact.Codes)));
        }
    }
}
