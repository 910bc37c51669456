/*
 * Repository contract for the SubcontractorComparisonCalculationResults aggregate, adding nothing
 * to ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ISubcontractorComparisonCalculationResultsRepository : ISerialWriteAccessRepository<SubcontractorComparisonCalculationResults>
    {
    }
}
