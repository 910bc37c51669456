/*
 * Repository contract for the ProjectPolicies aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectPoliciesRepository : ISerialWriteAccessRepository<ProjectPolicies>
    {
    }
}
