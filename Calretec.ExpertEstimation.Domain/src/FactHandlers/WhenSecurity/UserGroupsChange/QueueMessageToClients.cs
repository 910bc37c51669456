/*
 * Responds to a change in a user's groups by asking the unit of work to publish privileges on
 * completion.
 */
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSecurity.UserGroupsChange
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<UserGroupsChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }
        public void Handle( UserGroupsChanged fact )
        {
            // Nothing is read from the fact, and no message object is built here.
            UnitOfWork.PublishPrivilegesOnCompletion();
        }
    }
}
