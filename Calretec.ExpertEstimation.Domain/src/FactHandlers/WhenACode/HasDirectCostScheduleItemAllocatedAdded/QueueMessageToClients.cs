/*
 * When a DirectCostScheduleItemCodeAllocationsAdded fact is handled, converts the fact's codes
 * into direct cost schedule item allocation DTOs. It wraps them, with the fact's project and code
 * set ids, in a DirectCostScheduleItemCodeAllocationsChangedMessage and passes that message to
 * QueueMessage on the UnitOfWork held by EventHandlerBase.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasDirectCostScheduleItemAllocatedAdded
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<DirectCostScheduleItemCodeAllocationsAdded>,
        IHandleFacts
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork,
            ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        /// <summary>
        /// The DTO list is built while the message's constructor arguments are evaluated, so an
        /// exception from the DTO service means QueueMessage is never called.
        /// </summary>
        public void Handle(DirectCostScheduleItemCodeAllocationsAdded fact)
        {
            UnitOfWork.QueueMessage(
                new DirectCostScheduleItemCodeAllocationsChangedMessage(fact.ProjectId, fact.CodeSetId,
                    _codeAllocationDtoDomainService.GetDirectCostScheduleItemAllocations(fact.Codes)));
        }
    }
}
