/*
 * Declares one parameterless method that returns the ServerConfiguration aggregate.
 */
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IServerConfigurationRepository
    {
        Entities.ServerConfigurationAggregate.ServerConfiguration GetConfiguration();
    }
}
