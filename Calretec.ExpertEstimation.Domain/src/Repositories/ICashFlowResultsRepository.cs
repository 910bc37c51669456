/*
 * Repository contract for the CashFlowResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ICashFlowResultsRepository : ISerialWriteAccessRepository<CashFlowResults>
    {
    }
}
