/*
 * Template for handlers that turn one fact into one client message. A subclass supplies only
 * CreateMessage, and Handle queues the result on the shared unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers
{
    public abstract class MessageQueueingEventHandler<TFact, TMessage> : EventHandlerBase, IHandle<TFact>
        where TFact : IFact
        where TMessage: Message
    {
        protected MessageQueueingEventHandler(IUnitOfWork unitOfWork):base(unitOfWork)
        {
            
        }
        
        public virtual void Handle(TFact fact)
        {
            // Handle is virtual, so an override that does not call this base skips the queueing.
            var messageToClients = CreateMessage(fact);
            UnitOfWork.QueueMessage(messageToClients);
        }
        
        protected abstract TMessage CreateMessage(TFact fact);
    }
}
