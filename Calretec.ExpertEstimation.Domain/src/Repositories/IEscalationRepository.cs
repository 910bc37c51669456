/*
 * Repository contract whose aggregate is EscalationResults, not a type named Escalation; it adds
 * no members.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using SmartAssembly.Attributes;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IEscalationRepository : ISerialWriteAccessRepository<EscalationResults>
    {
    }
}
