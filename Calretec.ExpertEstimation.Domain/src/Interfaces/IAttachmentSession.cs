/*
 * Disposable session over attachments, with the same operations as the archive session: existence
 * check, full load, metadata load of every attachment, add, update by object or by bytes, and
 * delete.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IAttachmentSession : IDisposable
    {
        bool Exists(Guid id);
        Attachment Load(Guid id);
        Attachment[] LoadAllMetadata();
        void Add(Attachment attachment);
        bool Update(Attachment attachment);
        bool Update(Guid id, byte[] data);
        bool Delete(Guid id);
    }
}
