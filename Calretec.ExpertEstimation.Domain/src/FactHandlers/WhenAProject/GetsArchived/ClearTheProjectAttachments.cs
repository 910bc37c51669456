using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the project attachments.
    /// </summary>
    public class ClearTheProjectAttachments : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Fields

        /// <summary>
        /// Represents the project attachment repository.
        /// </summary>
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;

        /// <summary>
        /// Represents the attachment repository.
        /// </summary>
        private readonly IAttachmentRepository _attachmentRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheProjectAttachments with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        /// <param name="projectAttachmentRepository">Represents the project attachment repository.</param>
        /// <param name="attachmentRepository">Represents the attachment repository.</param>
        public ClearTheProjectAttachments(IUnitOfWork unitOfWork,
            IProjectAttachmentRepository projectAttachmentRepository,
            IAttachmentRepository attachmentRepository)
            : base(unitOfWork)
        {
            // Two repositories are needed: one for the project's attachment list and one for the
            // stored files it points to.
            _projectAttachmentRepository = projectAttachmentRepository;
            _attachmentRepository = attachmentRepository;
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        /// <summary>
        /// Removes the project's attachment files and then empties the project's attachment list.
        /// </summary>
        public override void Handle(Guid id)
        {
            // Remove the attachment files.
            var projectAttachments = _projectAttachmentRepository.GetForRead(id, true);
            // The stored files are removed one by one before the list is emptied, because
            // afterwards their attachment ids can no longer be found.
            foreach (var attachment in projectAttachments.Items)
            {
                // This goes through the attachment repository, not the unit of work, so the file
                // is removed even if the unit of work is later discarded.
                _attachmentRepository.DeleteById(attachment.AttachmentId);
            }

            // Remove the attachments.
            UnitOfWork.Update(new ProjectAttachments(id));
        }

        #endregion
    }
}
