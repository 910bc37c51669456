using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// The server-wide ServerLookups, stored under its known id; read and written through the session.
    /// </summary>
    public class ServerLookupsRepository : Repository<ServerLookups>, IServerLookupsRepository
    {
        public ServerLookupsRepository(ISession session) : base(session)
        {
        }

        /// <summary>
        /// A new ServerLookups with its defaults is added when none is stored, so callers never get null.
        /// </summary>
        public ServerLookups GetLookups()
        {
            var result = Get(ServerLookups.KnownId);
            if (result != null) return result;

            result = new ServerLookups();
            Add(result);

            return result;
        }
    }
}
