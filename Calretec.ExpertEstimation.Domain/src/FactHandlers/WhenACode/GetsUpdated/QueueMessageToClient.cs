/*
 * Turns code change facts into client messages. Both CodesUpdated and CodeLookupValuesUpdated pass
 * their project id, code set id and codes to one shared helper. The helper converts the codes to
 * DTOs for that code set and queues a CodesUpdatedMessage on the unit of work. So both facts give
 * the client the same message shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsUpdated
{
    public class QueueMessageToClient : EventHandlerBase,
                                        IHandle<CodesUpdated>, IHandle<CodeLookupValuesUpdated>
    {
        private readonly ICodeDtoDomainService _codeDtoDomainService;

        public QueueMessageToClient(IUnitOfWork unitOfWork, ICodeDtoDomainService codeDtoDomainService) : base(unitOfWork)
        {
            _codeDtoDomainService = codeDtoDomainService;
        }

        public void Handle(CodesUpdated fact)
        {
            QueueCodesUpdatedMessage(fact.ProjectId, fact.CodeSetId, fact.Codes);
        }

        public void Handle(CodeLookupValuesUpdated fact)
        {
            QueueCodesUpdatedMessage(fact.ProjectId, fact.CodeSetId, fact.Codes);
        }

        /// <summary>
        /// The code set id is passed to the DTO service along with the codes, so the conversion
        /// happens in the context of that set.
        /// </summary>
        private void QueueCodesUpdatedMessage(Guid projectId, 
                                              Guid codeSetId,
                                              IEnumerable<ICode> codes)
        {
            // The project id goes through the message constructor. The code set id and the
            // materialised DTO list are set by the initializer.
            UnitOfWork.QueueMessage(new CodesUpdatedMessage(projectId) {
                CodeSetId = codeSetId,
                Codes = _codeDtoDomainService.ToDtos(codeSetId, codes)
                                 .ToList()
            });
        }
    }
}
