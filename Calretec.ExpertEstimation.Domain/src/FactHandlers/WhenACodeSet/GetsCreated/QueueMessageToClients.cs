/*
 * Sends a newly added code set to clients. The domain service converts the code set and its items
 * into a DTO using the project id. The handler then queues a message carrying that DTO on the unit
 * of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeSetAdded>
    {
        private readonly ICodeSetDtoDomainService _codeSetDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ICodeSetDtoDomainService codeSetDtoDomainService) : base(unitOfWork)
        {
            _codeSetDtoDomainService = codeSetDtoDomainService;
        }

        public void Handle(CodeSetAdded fact)
        {
            var msg = new CodeSetAddedMessage(fact.ProjectId)
            {
                CodeSet = _codeSetDtoDomainService.ToCodeSetWithItemsDto(fact.ProjectId, fact.CodeSet)
            };

            UnitOfWork.QueueMessage(msg);
        }
    }
}
