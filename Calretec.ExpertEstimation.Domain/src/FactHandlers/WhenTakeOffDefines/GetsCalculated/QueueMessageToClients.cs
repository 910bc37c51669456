/*
 * When take-off defines are calculated, queues a take-off-defines-updated message on the unit of
 * work, built from the fact's project id.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTakeOffDefines.GetsCalculated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffDefinesCalculated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            
        }
        public void Handle(TakeOffDefinesCalculated fact)
        {
            // This is the same message type the updated-defines handler sends, so clients react to
            // a calculation and an update alike.
            var message = new TakeOffDefinesUpdatedMessage(fact.ProjectId);
            UnitOfWork.QueueMessage(message);
        }
    }
}
