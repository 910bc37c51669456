/*
 * When codes are pasted, queues a single CodesPastedMessage for clients. It carries the project
 * id, the code set id and DTOs of every pasted code.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsPasted
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<CodesPasted>
    {
        private readonly ICodeDtoDomainService _codeDtoDomainService;

        public QueueMessageToClient(IUnitOfWork unitOfWork, ICodeDtoDomainService codeDtoDomainService) : base(unitOfWork)
        {
            _codeDtoDomainService = codeDtoDomainService;
        }

        public void Handle(CodesPasted fact)
        {
            // ToArray materialises the DTO sequence into an array before it is passed to the
            // message constructor.
            UnitOfWork.QueueMessage(new CodesPastedMessage(fact.ProjectId, fact.CodeSetId, _codeDtoDomainService.ToDtos(fact.CodeSetId, fact.Code).ToArray()));
        }
    }
}
