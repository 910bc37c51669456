/*
 * Repository contract for the ProjectSavePoints aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectSavePointsRepository : ISerialWriteAccessRepository<ProjectSavePoints>
    {
    }
}
