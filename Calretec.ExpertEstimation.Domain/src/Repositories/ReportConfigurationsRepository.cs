using Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// The server-wide ReportConfigurations, stored under its known id; read and written through the session.
    /// </summary>
    public class ReportConfigurationsRepository : Repository<ReportConfigurations>, IReportConfigurationsRepository
    {
        public ReportConfigurationsRepository(ISession session) : base(session)
        {
        }

        /// <summary>
        /// A new ReportConfigurations with its defaults is added when none is stored, so callers never get null.
        /// </summary>
        public ReportConfigurations GetReportConfigurations()
        {
            var result = Get(ReportConfigurations.KnownId);
            if (result != null) return result;

            result = new ReportConfigurations();
            Add(result);

            return result;
        }
    }
}
