/*
 * Attachment repository that also fetches metadata for one or many ids, deletes by id, and updates
 * an attachment's bytes by id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IAttachmentRepository : IRepository<Attachment>
    {
        Attachment GetMetadata(Guid id);

        Attachment[] GetMetadata(Guid[] ids);

        void DeleteById(Guid id);

        void Update(Guid id, byte[] data);
    }
}
