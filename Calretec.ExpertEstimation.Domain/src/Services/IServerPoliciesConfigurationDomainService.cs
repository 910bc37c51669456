/*
 * Declares one parameterless method that returns the server policy configuration as a
 * ServerPoliciesConfigurationDto.
 */
using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IServerPoliciesConfigurationDomainService
    {
        ServerPoliciesConfigurationDto GetServerPolicyConfiguration();
    }
}
