/*
 * Declares one parameterless method that returns the ServerSecurityConfiguration aggregate.
 */
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IServerSecurityConfigurationRepository
    {
        ServerSecurityConfiguration GetConfiguration();
    }
}
