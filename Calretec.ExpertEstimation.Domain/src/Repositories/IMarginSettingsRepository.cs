/*
 * Repository contract for the MarginSettings aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IMarginSettingsRepository : ISerialWriteAccessRepository<MarginSettings>
    {
    }
}
