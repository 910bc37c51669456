/*
 * Repository contract for the SubcontractorComparisons aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ISubcontractorComparisonRepository : ISerialWriteAccessRepository<SubcontractorComparisons>
    {
    }
}
