/*
 * Repository contract for the ProjectAttachments aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectAttachmentRepository : ISerialWriteAccessRepository<ProjectAttachments>
    {
    }
}
