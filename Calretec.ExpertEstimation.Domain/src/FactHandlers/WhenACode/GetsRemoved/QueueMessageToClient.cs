/*
 * Handles a CodesRemoved fact by queuing a client message on the unit of work. The message carries
 * only the removed codes' ids and the code set id, not full code DTOs.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsRemoved
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<CodesRemoved>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodesRemoved fact)
        {
            UnitOfWork.QueueMessage(new CodesRemovedMessage(fact.ProjectId, fact.RemovedCodes.Select(c => c.Id).ToArray(), fact.CodeSet.Id));
        }
    }
}
