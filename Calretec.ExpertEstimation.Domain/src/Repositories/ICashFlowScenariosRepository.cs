/*
 * Repository contract for the CashFlowScenarios aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ICashFlowScenariosRepository : ISerialWriteAccessRepository<CashFlowScenarios>
    {
    }
}
