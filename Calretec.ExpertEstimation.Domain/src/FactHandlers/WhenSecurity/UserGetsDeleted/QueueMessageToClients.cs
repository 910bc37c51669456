/*
 * Responds to a deleted user by asking the unit of work to publish privileges on completion.
 */
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSecurity.UserGetsDeleted
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<UserIsDeleted>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }
        public void Handle( UserIsDeleted fact )
        {
            // The deleted user's identity from the fact is not passed along.
            UnitOfWork.PublishPrivilegesOnCompletion();
        }
    }
}
