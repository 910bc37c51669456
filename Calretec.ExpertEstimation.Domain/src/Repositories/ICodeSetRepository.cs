/*
 * Repository contract for the CodeSets aggregate, with no extra members.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ICodeSetRepository : ISerialWriteAccessRepository<CodeSets>
    {
    }
}
