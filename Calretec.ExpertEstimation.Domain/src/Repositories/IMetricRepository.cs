/*
 * Repository contract for the Metrics aggregate, with no extra members.
 */
using Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IMetricRepository : ISerialWriteAccessRepository<Metrics>
    {
    }
}
