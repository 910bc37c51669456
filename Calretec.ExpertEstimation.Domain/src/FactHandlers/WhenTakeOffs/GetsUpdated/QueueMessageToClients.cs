/*
 * On a take-offs update, queues a take-off changed message for the project that also names the id
 * of the updated take-off set.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffs;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTakeOffs.GetsUpdated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffsUpdated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            
        }
        public void Handle(TakeOffsUpdated fact)
        {
            // UpdatedTakeOffId is filled in through the object initializer after construction.
            // Reading fact.TakeOffSet.Id needs a take-off set on the fact.
            var message = new TakeOffChangedMessage(fact.ProjectId)
            {
                UpdatedTakeOffId = fact.TakeOffSet.Id
            };
            UnitOfWork.QueueMessage(message);
        }
    }
}
