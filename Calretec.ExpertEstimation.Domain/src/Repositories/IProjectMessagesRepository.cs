/*
 * Repository contract for the ProjectMessages aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectMessagesAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectMessagesRepository : ISerialWriteAccessRepository<ProjectMessages>
    {
    }
}
