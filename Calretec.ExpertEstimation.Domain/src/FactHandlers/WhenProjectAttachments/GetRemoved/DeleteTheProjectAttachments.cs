/*
 * Deletes the stored attachment behind each project attachment listed in the removal fact, using
 * one repository call per entry.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectAttachments.GetRemoved
{
    public class DeleteTheProjectAttachments : EventHandlerBase, IHandle<ProjectAttachmentsRemoved>
    {
        private readonly IAttachmentRepository _attachmentRepository;

        public DeleteTheProjectAttachments(IUnitOfWork unitOfWork,
            IAttachmentRepository attachmentRepository) : base(unitOfWork)
        {
            _attachmentRepository = attachmentRepository;
        }

        public void Handle(ProjectAttachmentsRemoved fact)
        {
            // This deletes by AttachmentId rather than by the entry's own Id, which is the id the
            // client message uses. An empty list deletes nothing.
            foreach (var attachment in fact.ProjectAttachments)
            {
                _attachmentRepository.DeleteById(attachment.AttachmentId);
            }
        }
    }
}
