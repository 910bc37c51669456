/*
 * Handles MatrixTemplateCodeAllocationUpdated by building matrix code allocation DTOs from the
 * fact's codes. It wraps them in a MatrixTemplateCodeAllocationsUpdatedMessage for the project and
 * code set and queues it on the inherited UnitOfWork. Handle only unpacks the fact; a private
 * helper takes the plain ids and code array and does the building and queuing.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasMatrixTemplateAllocationsUpdated
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<MatrixTemplateCodeAllocationUpdated>,
        IHandleFacts
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork,
            ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        public void Handle(MatrixTemplateCodeAllocationUpdated fact)
        {
            QueueClientMessage(fact.ProjectId, fact.CodeSetId, fact.Codes);
        }

        /// <summary>
        /// Takes the project id, code set id and ICode array separately, so it depends on nothing
        /// in the fact type itself.
        /// </summary>
        private void QueueClientMessage(Guid projectId, Guid codeSetId, ICode[] codes)
        {
            // The DTOs are produced before the message exists; if GetMatrixCodeAllocations throws,
            // the message is neither created nor queued.
            var message = new MatrixTemplateCodeAllocationsUpdatedMessage(
                projectId,
                codeSetId,
                _codeAllocationDtoDomainService.GetMatrixCodeAllocations(codes));
            
            UnitOfWork.QueueMessage(message);
        }
    }
}
