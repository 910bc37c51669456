/*
 * Responds to changed group privileges by asking the unit of work to publish privileges on
 * completion, instead of queueing a specific message.
 */
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSecurity.GroupPrivilegesChange
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<GroupPrivilegesChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }
        public void Handle( GroupPrivilegesChanged fact )
        {
            // Nothing is read from the fact. Only the request to publish is recorded here.
            UnitOfWork.PublishPrivilegesOnCompletion();
        }
    }
}
