/*
 * Declares one parameterless method that returns the ServerPoliciesConfiguration aggregate.
 */
using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IServerPoliciesConfigurationRepository
    {
        ServerPoliciesConfiguration GetConfiguration();
    }
}
