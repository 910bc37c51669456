/*
 * When save points are deleted, asks the attachment deletion service to delete the spreadsheets
 * attached to them, in a single request for the project.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectSavePoint.GetsDeleted
{
    public class DeleteAssociatedProjectAttachment : EventHandlerBase, IHandle<ProjectSavePointsDeletedFact>
    {
        private readonly IProjectAttachmentDeletionDomainService _projectAttachmentDeletionDomainService;

        public DeleteAssociatedProjectAttachment(IUnitOfWork unitOfWork, IProjectAttachmentDeletionDomainService projectAttachmentDeletionDomainService) : base(unitOfWork)
        {
            _projectAttachmentDeletionDomainService = projectAttachmentDeletionDomainService;
        }

        public void Handle(ProjectSavePointsDeletedFact fact)
        {
            // With no deleted save points there is nothing to remove, so no request is made.
            if (fact.DeletedSavePoints.IsNullOrEmpty())
            {
                return;
            }

            // Save points whose AttachmentId is Guid.Empty are left out; for ids X, Empty and Y
            // the list is X and Y. If every id is empty, the request is still sent with an empty
            // list.
            var attachmentIdsToDelete = fact.DeletedSavePoints.Select(sp => sp.AttachmentId).Where(i => i != Guid.Empty).ToList();

            _projectAttachmentDeletionDomainService.DeleteSpreadsheets(fact.ProjectId, new DeleteSpreadsheetsRequest {AttachmentIdsToDelete = attachmentIdsToDelete});
        }
    }
}
