/*
 * Responds to a change in node inheritance by asking the unit of work to publish privileges once
 * its work completes.
 */
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSecurity.NodeInheritanceIsChanged
{
    public class RepublishPrivileges :
        EventHandlerBase,
        IHandle<NodeInheritanceChangedFact>
    {
        public RepublishPrivileges(
            IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }
        public void Handle( NodeInheritanceChangedFact fact )
        {
            // The fact is not inspected, so any inheritance change leads to the same request.
            UnitOfWork.PublishPrivilegesOnCompletion();
        }
    }
}
