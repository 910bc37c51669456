/*
 * Repository contract for the ProjectCalculations aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectCalculationsRepository : ISerialWriteAccessRepository<ProjectCalculations>
    {
    }
}
