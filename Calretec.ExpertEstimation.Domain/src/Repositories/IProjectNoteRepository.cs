/*
 * Repository contract for the ProjectNote aggregate, with no extra members.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectNoteRepository : ISerialWriteAccessRepository<ProjectNote>
    {
    }
}
