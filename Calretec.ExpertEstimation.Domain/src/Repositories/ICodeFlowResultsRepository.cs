/*
 * Repository contract for the CodeFlowResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ICodeFlowResultsRepository : ISerialWriteAccessRepository<CodeFlowResults>
    {
    }
}
