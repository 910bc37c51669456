/*
 * Builds a project attachment DTO by joining three sources. The attachment passed in gives the id
 * and comment, and the attachment repository's record gives the filename and MIME type. The
 * project's read copy of its attachments gives the named cells, each turned into a DTO by the
 * spreadsheet DTO service.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ProjectAttachmentDtoDomainService : DomainService, IProjectAttachmentDtoDomainService
    {
        private readonly IAttachmentRepository _attachmentRepository;
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        private readonly ISpreadsheetDtoDomainService _spreadsheetDtoService;

        public ProjectAttachmentDtoDomainService(IAttachmentRepository attachmentRepository,
                                                 IProjectAttachmentRepository projectAttachmentRepository,
                                                 ISpreadsheetDtoDomainService spreadsheetDtoService)
        {
            _attachmentRepository = attachmentRepository;
            _projectAttachmentRepository = projectAttachmentRepository;
            _spreadsheetDtoService = spreadsheetDtoService;
        }

        public ProjectAttachmentDto ToDto(Guid projectId,
                                          IProjectAttachment attachment)
        {
            // Metadata is looked up by AttachmentId, not by the project attachment's own Id.
            var attachmentMetadata = _attachmentRepository.Get(attachment.AttachmentId);
            var projectAttachments = _projectAttachmentRepository.GetForRead(projectId, false).Items;
            // An attachment added in the running unit of work is not in the read copy yet (its
            // ProjectAttachmentAdded fact is handled before the commit): its own named cells are used.
            var projectAttachment = projectAttachments.FirstOrDefault(i => i.AttachmentId == attachment.AttachmentId) ?? attachment;
            // Id and Comment come from the attachment passed in even when a read copy was found;
            // only NamedCells comes from projectAttachment. When several read copies share the
            // AttachmentId, the first one is used.
            var dto = new ProjectAttachmentDto
                      {
                          Id = attachment.Id,
                          AttachmentId = attachment.AttachmentId,
                          Name = attachmentMetadata.Filename,
                          Comment = attachment.Comment,
                          MimeType = attachmentMetadata.MimeType,
                          NamedCells = projectAttachment.NamedCellDefineList.Items.Select(i => _spreadsheetDtoService.ToDto(i)).ToList()
                      };
            return dto;
        }
    }
}
