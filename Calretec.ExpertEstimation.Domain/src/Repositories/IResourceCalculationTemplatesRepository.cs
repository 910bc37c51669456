/*
 * Repository contract for the ResourceCalculationTemplates aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IResourceCalculationTemplatesRepository : ISerialWriteAccessRepository<ResourceCalculationTemplates>
    {
    }
}
