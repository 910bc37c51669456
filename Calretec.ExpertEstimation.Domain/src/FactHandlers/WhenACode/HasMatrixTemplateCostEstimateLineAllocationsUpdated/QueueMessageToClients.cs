/*
 * For a MatrixTemplateCostEstimateLineAllocationsUpdated fact, builds matrix template cost
 * estimate line allocation DTOs from the fact's codes. It queues a
 * MatrixTemplateCostEstimateLineAllocationsUpdatedMessage with them and the fact's project and
 * code set ids on the UnitOfWork from EventHandlerBase.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasMatrixTemplateCostEstimateLineAllocationsUpdated
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<MatrixTemplateCostEstimateLineAllocationsUpdated>,
        IHandleFacts
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationsDtoDomainService;

        public QueueMessageToClients(ICodeAllocationDtoDomainService codeAllocationsDtoDomainService,
            IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeAllocationsDtoDomainService = codeAllocationsDtoDomainService;
        }

        /// <summary>
        /// The handler reads only ProjectId, CodeSetId and Codes from the fact, and the DTO service
        /// runs before the message is queued.
        /// </summary>
        public void Handle(MatrixTemplateCostEstimateLineAllocationsUpdated fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixTemplateCostEstimateLineAllocationsUpdatedMessage(fact.ProjectId, fact.CodeSetId,
                    _codeAllocationsDtoDomainService.GetMatrixTemplateCostEstimateLineAllocations(fact.Codes)));
        }
    }
}
