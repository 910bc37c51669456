/*
 * Deletes spreadsheet attachments from a project. Their entries are removed from the project
 * attachments aggregate, and their links in global defines, resources and managed define links are
 * removed. The stored documents behind the deleted entries are then deleted from the attachment
 * store.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class ProjectAttachmentDeletionDomainService : DomainServiceThatWritesAggregates, IProjectAttachmentDeletionDomainService
    {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        private readonly IGlobalDefinesUpdateDomainService _globalDefinesUpdateDomainService;
        private readonly IResourceUpdateDomainService _resourceUpdateDomainService;
        private readonly IManagedDefineLinksUpdateDomainService _managedDefineLinksUpdateDomainService;
        private readonly IAttachmentRepository _attachmentRepository;

        public ProjectAttachmentDeletionDomainService(IUnitOfWork unitOfWork, 
            IProjectAttachmentRepository projectAttachmentRepository,
            IGlobalDefinesUpdateDomainService globalDefinesUpdateDomainService,
            IResourceUpdateDomainService resourceUpdateDomainService, 
            IManagedDefineLinksUpdateDomainService managedDefineLinksUpdateDomainService,
            IAttachmentRepository attachmentRepository) : base(unitOfWork)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
            _globalDefinesUpdateDomainService = globalDefinesUpdateDomainService;
            _resourceUpdateDomainService = resourceUpdateDomainService;
            _managedDefineLinksUpdateDomainService = managedDefineLinksUpdateDomainService;
            _attachmentRepository = attachmentRepository;
        }

        public DeleteSpreadsheetsResponse DeleteSpreadsheets(Guid projectId, DeleteSpreadsheetsRequest request)
        {
            var projectAttachments = _projectAttachmentRepository.GetForWrite(projectId, UnitOfWork);
            var response = new DeleteSpreadsheetsResponse();

            // All requested ids go to the aggregate, Guid.Empty ones included. Its returned
            // entries, not the request, decide which stored documents are deleted below.
            var deletedAttachments = projectAttachments.DeleteProjectAttachment(projectId,
                request.AttachmentIdsToDelete.ToArray());

            // Guid.Empty ids are dropped before link cleanup. The managed define links service
            // takes one attachment id per call, so it is called in a loop.
            var attachmentIds = request.AttachmentIdsToDelete.Where(i => i != Guid.Empty).ToArray();
            _globalDefinesUpdateDomainService.RemoveSpreadsheetLinks(projectId, attachmentIds);
            _resourceUpdateDomainService.RemoveSpreadsheetLink(projectId, attachmentIds);
            foreach (var attachmentId in attachmentIds)
            {
                _managedDefineLinksUpdateDomainService.RemoveSpreadsheetLinks(projectId, attachmentId);
            }

            var attachmentIdsToDelete = deletedAttachments.Select(a=>a.AttachmentId).ToArray();
            // Only documents whose metadata the store returns are deleted, so an id with no stored
            // document is passed over.
            var documents = _attachmentRepository.GetMetadata(attachmentIdsToDelete);
            foreach (var document in documents)
            {
                 _attachmentRepository.DeleteById(document.Id);
            }

            // The response is returned as constructed, with nothing set on it.
            return response;
        }
    }
}
