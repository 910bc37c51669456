/*
 * When take-off defines are updated, queues a take-off-defines-updated message on the unit of
 * work, built from the fact's project id.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTakeOffDefines.GetsUpdated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffDefinesUpdated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            
        }
        public void Handle(TakeOffDefinesUpdated fact)
        {
            // Only the project id goes into the message, so clients get no detail of what changed.
            var message = new TakeOffDefinesUpdatedMessage(fact.ProjectId);
            UnitOfWork.QueueMessage(message);
        }
    }
}
