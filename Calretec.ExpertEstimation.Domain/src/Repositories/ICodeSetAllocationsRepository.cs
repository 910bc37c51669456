/*
 * Repository contract for the CodeSetAllocationsResult aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ICodeSetAllocationsRepository : ISerialWriteAccessRepository<CodeSetAllocationsResult>
    {
    }
}
