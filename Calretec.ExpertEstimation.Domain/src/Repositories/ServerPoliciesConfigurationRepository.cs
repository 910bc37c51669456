using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// The server-wide ServerPoliciesConfiguration, stored under its known id; read and written through the session.
    /// </summary>
    public class ServerPoliciesConfigurationRepository : Repository<ServerPoliciesConfiguration>, IServerPoliciesConfigurationRepository
    {
        public ServerPoliciesConfigurationRepository(ISession session) : base(session)
        {
        }

        /// <summary>
        /// A new ServerPoliciesConfiguration with its defaults is added when none is stored, so callers never get null.
        /// </summary>
        public ServerPoliciesConfiguration GetConfiguration()
        {
            var result = Get(ServerPoliciesConfiguration.KnownId);
            if (result != null) return result;

            result = new ServerPoliciesConfiguration();
            Add(result);

            return result;
        }
    }
}
