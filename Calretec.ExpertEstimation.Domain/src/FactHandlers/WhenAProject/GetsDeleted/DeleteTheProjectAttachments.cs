/*
 * Deletes a deleted project's attachments in two steps: it reads the project's attachment list and
 * deletes each referenced attachment by id through the attachment repository, then deletes the
 * project's attachment record itself with the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheProjectAttachments : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        /// <summary>
        /// Second repository, used for the individual attachments that the project's list refers
        /// to.
        /// </summary>
        private readonly IAttachmentRepository _attachmentRepository;

        public DeleteTheProjectAttachments(IUnitOfWork unitOfWork, IProjectAttachmentRepository projectAttachmentRepository, IAttachmentRepository attachmentRepository)
            : base(unitOfWork)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
            _attachmentRepository = attachmentRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // Read first, because the attachment ids to remove come from this record, which the
            // last step deletes.
            var attachments = _projectAttachmentRepository.GetForRead(fact.ProjectId);

            foreach (var attachment in attachments.Items)
            {
                _attachmentRepository.DeleteById(attachment.AttachmentId);
            }

            _projectAttachmentRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
