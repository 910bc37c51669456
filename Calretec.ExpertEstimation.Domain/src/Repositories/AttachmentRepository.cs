/*
 * Wraps an IAttachmentSession for attachment access. Get loads a whole attachment by id, while the
 * metadata lookups read every metadata record and filter it in memory.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class AttachmentRepository : IAttachmentRepository
    {
        private readonly IAttachmentSession _session;

        public AttachmentRepository(IAttachmentSession session)
        {
            _session = session;
        }

        public Attachment Get(Guid id) => _session.Load(id);

        public Attachment GetMetadata(Guid id)
        {
            // Returns null when no metadata record has this id.
            return _session.LoadAllMetadata().FirstOrDefault(a => a.Id == id);
        }

        public Attachment[] GetMetadata(Guid[] ids)
        {
            // Ids with no matching record are skipped, so the result can be shorter than ids.
            // Results keep the session's order, and a repeated id yields one entry.
            return _session.LoadAllMetadata().Where(a => ids.Contains(a.Id)).ToArray();
        }

        public void Add(Attachment attachment) => _session.Add(attachment);

        public void Update(Attachment attachment) => _session.Update(attachment);

        public void Delete(Attachment aggregate) => _session.Delete(aggregate.Id);

        public void DeleteById(Guid id) => _session.Delete(id);

        public void Update(Guid id, byte[] data) => _session.Update(id, data);
    }
}
