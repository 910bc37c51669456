/*
 * Handles a CodesReInserted fact by turning the reinserted codes into DTOs through the code DTO
 * service and queuing a message for the client on the current unit of work.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsReinserted
{
    public class QueueMessageToClient : EventHandlerBase,
                                        IHandle<CodesReInserted>
    {
        private readonly ICodeDtoDomainService _codeDtoDomainService;

        public QueueMessageToClient(IUnitOfWork unitOfWork, ICodeDtoDomainService codeDtoDomainService) : base(unitOfWork)
        {
            _codeDtoDomainService = codeDtoDomainService;
        }

        public void Handle(CodesReInserted fact)
        {
            // The DTOs are materialised with ToArray, so the message holds a fixed array and not a
            // lazy query over the fact's codes. The project and code set ids are taken from the
            // fact as they are.
            UnitOfWork.QueueMessage(new CodesReInsertedMessage(fact.ProjectId, fact.CodeSetId,
                                                               _codeDtoDomainService.ToDtos(fact.CodeSetId, fact.Code)
                                                                                    .ToArray()));
        }
    }
}
