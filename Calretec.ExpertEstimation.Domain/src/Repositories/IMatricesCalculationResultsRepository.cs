/*
 * Repository contract for the MatricesCalculationResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IMatricesCalculationResultsRepository : ISerialWriteAccessRepository<MatricesCalculationResults>
    {
    }
}
