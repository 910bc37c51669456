/*
 * Declares reading the ServerConfiguration aggregate and the server's PolicyDefinitionDto array.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IServerConfigurationDomainService
    {
        Entities.ServerConfigurationAggregate.ServerConfiguration GetServerConfiguration();
        PolicyDefinitionDto[] GetServerPolicyDefinitions();
    }
}
