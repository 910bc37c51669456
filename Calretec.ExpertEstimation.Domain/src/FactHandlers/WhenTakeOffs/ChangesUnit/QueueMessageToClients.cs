/*
 * When take-off units change, queues a message on the unit of work that carries the project id and
 * the units added and removed.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffs;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTakeOffs.ChangesUnit
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffUnitsUpdated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            
        }
        public void Handle(TakeOffUnitsUpdated fact)
        {
            // The added and removed units go into the message exactly as the fact holds them.
            var message = new TakeOffItemUnitsChangedMessage(fact.ProjectId, fact.AddedUnits, fact.RemovedUnits);
            UnitOfWork.QueueMessage(message);
        }
    }
}
