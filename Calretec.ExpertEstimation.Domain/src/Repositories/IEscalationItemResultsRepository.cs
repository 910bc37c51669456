/*
 * Repository contract for the EscalationItemResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IEscalationItemResultsRepository : ISerialWriteAccessRepository<EscalationItemResults>
    {
    }
}
