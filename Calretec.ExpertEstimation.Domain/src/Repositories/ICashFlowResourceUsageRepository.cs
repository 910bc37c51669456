/*
 * Repository contract for the CashFlowResourceUsageResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ICashFlowResourceUsageRepository : ISerialWriteAccessRepository<CashFlowResourceUsageResults>
    {
    }
}
