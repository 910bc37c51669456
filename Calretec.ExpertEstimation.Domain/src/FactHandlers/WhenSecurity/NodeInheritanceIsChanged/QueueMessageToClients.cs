/*
 * Handles NodeInheritanceChangedFact by queuing a NodeInheritanceChangedMessage on the unit of
 * work for clients; nothing from the fact itself is read.
 */
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSecurity.NodeInheritanceIsChanged
{
    /// <summary>
    /// Tells clients that node inheritance changed. The message carries no payload.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase, IHandle<NodeInheritanceChangedFact>, IHandleFacts
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(NodeInheritanceChangedFact fact)
        {
            // A new message is built for each fact handled, so several changes queue several
            // messages.
            UnitOfWork.QueueMessage(new NodeInheritanceChangedMessage());
        }
    }
}
