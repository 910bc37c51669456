/*
 * Responds to a change in server security state by asking the unit of work to publish privileges
 * on completion.
 */
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSecurity.StateChange
{
    public class QueueMessageToClient :
        EventHandlerBase,
        IHandle<ServerSecurityStateChanged>
    {
        public QueueMessageToClient(
            IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }
        public void Handle( ServerSecurityStateChanged fact )
        {
            // The new state carried by the fact is not read here.
            UnitOfWork.PublishPrivilegesOnCompletion();
        }
    }
}
