/*
 * Handles a CodeAllocatedResourceRenamed fact by looking up the resource allocations for the codes
 * it names, then queuing one message to clients with the project id and those allocations. The
 * queue belongs to the unit of work passed to the base class, and the lookup goes through the
 * injected allocation service.
 */
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasResourceRenamed
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeAllocatedResourceRenamed>
    {
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        public void Handle(CodeAllocatedResourceRenamed fact)
        {
            // ToArray runs the lookup at handling time, so the message gets a filled array rather
            // than a sequence that would be read later.
            var codeAllocations = _codeAllocationDtoDomainService.GetResourceAllocations(fact.Codes).ToArray();
            UnitOfWork.QueueMessage(new CodeAllocatedResourceRenamedMessage(fact.ProjectId, codeAllocations));
        }
    }
}
