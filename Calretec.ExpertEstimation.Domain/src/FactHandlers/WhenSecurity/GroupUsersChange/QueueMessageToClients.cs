/*
 * Responds to a change in a group's users by asking the unit of work to publish privileges on
 * completion.
 */
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSecurity.GroupUsersChange
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<GroupUsersChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }
        public void Handle( GroupUsersChanged fact )
        {
            // The fact's contents are not used. The same request is made for other security facts.
            UnitOfWork.PublishPrivilegesOnCompletion();
        }
    }
}
