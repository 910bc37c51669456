/*
 * Repository contract for the Matrices aggregate, with no extra members.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IMatricesRepository : ISerialWriteAccessRepository<Matrices>
    {
    }
}
