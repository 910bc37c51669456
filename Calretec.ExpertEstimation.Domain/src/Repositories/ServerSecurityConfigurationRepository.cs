using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// The server-wide ServerSecurityConfiguration, stored under its known id; read and written through the session.
    /// </summary>
    public class ServerSecurityConfigurationRepository : Repository<ServerSecurityConfiguration>, IServerSecurityConfigurationRepository
    {
        public ServerSecurityConfigurationRepository(ISession session) : base(session)
        {
        }

        /// <summary>
        /// A new ServerSecurityConfiguration with its defaults is added when none is stored, so callers never get null.
        /// </summary>
        public ServerSecurityConfiguration GetConfiguration()
        {
            var result = Get(ServerSecurityConfiguration.KnownId);
            if (result != null) return result;

            result = new ServerSecurityConfiguration();
            Add(result);

            return result;
        }
    }
}
