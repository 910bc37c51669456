using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// The server-wide ServerConfiguration, stored under its known id; read and written through the session.
    /// </summary>
    public class ServerConfigurationRepository : Repository<ServerConfiguration>, IServerConfigurationRepository
    {
        public ServerConfigurationRepository(ISession session) : base(session)
        {
        }

        /// <summary>
        /// A new ServerConfiguration with its defaults is added when none is stored, so callers never get null.
        /// </summary>
        public ServerConfiguration GetConfiguration()
        {
            var result = Get(ServerConfiguration.KnownId);
            if (result != null) return result;

            result = new ServerConfiguration();
            Add(result);

            return result;
        }
    }
}
