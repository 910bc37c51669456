/*
 * When a security group is removed, this loads the node security configurations for write through
 * the unit of work. It removes the group's id from each configuration's group privileges and
 * registers each configuration as updated on the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSecurity.GroupIsRemoved
{
    public class RemoveGroupFromAllNodeConfigurations:
        EventHandlerBase,
        IHandle<SecurityGroupRemovedFact>
    {
        private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;

        public RemoveGroupFromAllNodeConfigurations(
            IUnitOfWork unitOfWork,
            INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository ) : base( unitOfWork )
        {
            _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
        }
        public void Handle( SecurityGroupRemovedFact fact )
        {
            foreach( var configuration in _nodeSecurityConfigurationRepository.GetForWrite( UnitOfWork ).SecurityConfigurations )
            {
                configuration.GroupPrivileges.Remove( fact.GroupId );   
                // Update is called for every configuration, including those that never held the
                // removed group.
                UnitOfWork.Update( configuration );
            }
        }
    }
}
