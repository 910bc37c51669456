/*
 * When a code is added, queues a CodeAddedMessage for clients on the unit of work. The message
 * holds the project id and a DTO of the new code, built by the code DTO service for the code's
 * set.
 */
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsCreated
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<CodeAdded>
    {
        private readonly ICodeDtoDomainService _codeDtoDomainService;

        public QueueMessageToClient(IUnitOfWork unitOfWork, ICodeDtoDomainService codeDtoDomainService) : base(unitOfWork)
        {
            _codeDtoDomainService = codeDtoDomainService;
        }

        public void Handle(CodeAdded fact)
        {
            // The constructor takes only the project id, so the code DTO is assigned through the
            // object initializer.
            UnitOfWork.QueueMessage(new CodeAddedMessage(fact.ProjectId) { Code = _codeDtoDomainService.ToDto(fact.CodeSetId, fact.Code) });
        }
    }
}
