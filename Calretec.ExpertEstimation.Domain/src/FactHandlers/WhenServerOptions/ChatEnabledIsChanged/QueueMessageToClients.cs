/*
 * When the chat-enabled option changes, this queues a ChatEnabledChangedMessage on the unit of
 * work.
 */
using Calretec.ExpertEstimation.Domain.Facts.ServerOptions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Conversation;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenServerOptions.ChatEnabledIsChanged
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ChatEnabledChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }
        public void Handle( ChatEnabledChanged fact )
        {
            // The message is built with no project id and no value from the fact.
            UnitOfWork.QueueMessage( new ChatEnabledChangedMessage() );
        }
    }
}
