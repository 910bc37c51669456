/*
 * Repository contract for the TakeOffSets aggregate, with no extra members.
 */
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ITakeOffSetRepository : ISerialWriteAccessRepository<TakeOffSets>
    {
    }
}
