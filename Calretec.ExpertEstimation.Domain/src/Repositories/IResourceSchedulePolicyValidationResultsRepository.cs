/*
 * Repository contract for the ResourceSchedulePolicyValidationResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IResourceSchedulePolicyValidationResultsRepository : ISerialWriteAccessRepository<ResourceSchedulePolicyValidationResults>
    {
    }
}
