/*
 * Answers read-only questions about a project's attachments by combining the project's link
 * records (each with its own Id, the stored AttachmentId, a comment and named-cell defines) with
 * stored file metadata and contents from the attachment repository. Each public method first loads
 * the project's link list. It then reports a flag, maps linked metadata into DTOs, returns file
 * contents, or returns one linked spreadsheet's named-cell defines converted by the spreadsheet
 * DTO service. A separate save-point repository answers whether the project has save points.
 * Nothing is kept between calls except the injected repositories and service.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ProjectAttachmentQueryDomainService : DomainService, IProjectAttachmentQueryDomainService
    {
        private readonly IAttachmentRepository _attachmentRepository;
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        /// <summary>
        /// Converts named-cell defines to DTOs, both in GetSpreadsheetDefineList and in MapToDto.
        /// </summary>
        private readonly ISpreadsheetDtoDomainService _dtoService;

        public ProjectAttachmentQueryDomainService(IProjectAttachmentRepository projectAttachmentRepository, ISpreadsheetDtoDomainService dtoService, IAttachmentRepository attachmentRepository, IProjectSavePointsRepository projectSavePointsRepository)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
            _dtoService = dtoService;
            _attachmentRepository = attachmentRepository;
            _projectSavePointsRepository = projectSavePointsRepository;
        }

        /// <inheritdoc />
        public HasAttachmentsResponse HasAttachments(RequestBase<HasAttachmentsRequest> request)
        {
            var attachments = _projectAttachmentRepository.GetForRead(request.Request.ProjectId, true);

            // A null link list from the repository and an empty one both report false.
            return new HasAttachmentsResponse()
            {
                HasAttachments = attachments != null && attachments.Items.Any()
            };
        }

        /// <inheritdoc />
        public AllAttachmentsExistResponse AllAttachmentsExist(RequestBase<AllAttachmentsExistRequest> request)
        {
            var attachments = _projectAttachmentRepository.GetForRead(request.Request.ProjectId, true);

            // With no links there is nothing that could be missing, so the answer is true.
            if (attachments == null || !attachments.Items.Any())
            {
                return new AllAttachmentsExistResponse()
                {
                    AllAttachmentsExist = true
                };
            }

            // Only counts are compared, not which ids matched: 3 linked ids with metadata found
            // for 2 gives false.
            var attachmentIds = attachments.Items.Select(a => a.AttachmentId).ToArray();
            var realAttachmentIds = _attachmentRepository.GetMetadata(attachmentIds).Select(m => m.Id).ToArray();

            return new AllAttachmentsExistResponse()
            {
                AllAttachmentsExist = attachmentIds.Length == realAttachmentIds.Length
            };
        }

        /// <inheritdoc />
        public HasProjectSavePointsResponse HasProjectSavePoints(RequestBase<HasProjectSavePointsRequest> request)
        {
            var savePoints = _projectSavePointsRepository.GetForRead(request.Request.ProjectId, true);

            // IsNullOrEmpty also covers a null SavePoints collection on a loaded record.
            var hasSavePoints = savePoints != null && !savePoints.SavePoints.IsNullOrEmpty();

            return new HasProjectSavePointsResponse()
            {
                HasProjectSavePoints = hasSavePoints
            };
        }

        /// <inheritdoc/>
        public GetAllAttachmentsResponse GetAllForProject(RequestBase<GetAllAttachmentsRequest> request)
        {
            // Unlike the other methods, this one checks for a null request or context and returns
            // an empty response with Success left unset instead of throwing.
            if (request == null || request.CurrentContext?.ProjectId == null)
            {
                Serilog.Log.Error("ProjectId is null or CurrentContext is missing.");
                return new GetAllAttachmentsResponse();
            }

            var projectAttachments = _projectAttachmentRepository.GetForRead(request.CurrentContext.ProjectId, false);

            if (projectAttachments == null || !projectAttachments.Items.Any())
            {
                return new GetAllAttachmentsResponse();
            }

            // Metadata is looked up by the stored AttachmentId, not by the link Id.
            var attachmentIds = projectAttachments.Items.Select(a => a.AttachmentId).ToArray();
            var attachments = _attachmentRepository.GetMetadata(attachmentIds).ToArray();

            // Each metadata item is paired with the first link whose AttachmentId matches it. If
            // several links point to the same stored file, their shared metadata takes that first
            // link's Id, comment and named cells.
            return new GetAllAttachmentsResponse()
            {
                Attachments = attachments.Select(metaData => MapToDto(metaData,
                    projectAttachments.Items.First(pa => pa.AttachmentId == metaData.Id))).ToList(),
                Success = true
            };
        }

        /// <inheritdoc/>
        public GetAttachmentResponse GetAttachment(RequestBase<GetAttachmentRequest> request)
        {
            // The requested AttachmentId is matched against link Ids. An id that is not linked to
            // this project raises IndexOutOfRangeException rather than returning a failed
            // response.
            var attachments = _projectAttachmentRepository.GetForRead(request.CurrentContext.ProjectId, false).Items;

            var projectAttachment = attachments.FirstOrDefault(i => i.Id == request.Request.AttachmentId);

            if (projectAttachment == null)
            {
                throw new IndexOutOfRangeException(
                    $"Attachment {request.Request.AttachmentId} does not exist in ProjectAttachments for project {request.CurrentContext.ProjectId}.");
            }

            // Contents are loaded by the stored AttachmentId that the matched link refers to.
            var attachment = _attachmentRepository.Get(projectAttachment.AttachmentId);

            return new GetAttachmentResponse()
            {
                Data = attachment.Data,
                Filename = attachment.Filename,
                MimeType = attachment.MimeType,
                Success = true
            };
        }

        /// <inheritdoc/>
        public GetAttachmentsResponse GetAttachments(RequestBase<GetAttachmentsRequest> request)
        {
            var attachmentIds = request.Request.AttachmentIds;

            var attachments = _projectAttachmentRepository.GetForRead(request.CurrentContext.ProjectId, true);

            // Every requested id must be a link Id of the project, or nothing is returned and an
            // exception is thrown. An empty request passes this check and yields an empty list.
            if (!attachmentIds.All(i => attachments.Items.Any(attachment => attachment.Id == i)))
            {
                throw new IndexOutOfRangeException(
                    $"Not all requested Attachments exist in ProjectAttachments for project {request.CurrentContext.ProjectId}.");
            }

            var result = new List<GetAttachmentResponse>();

            // File data is fetched for every link in the project before the filter is applied.
            // Results therefore follow the project's link order, not the order of the request. A
            // repeated requested id still gives one entry per link.
            foreach (var attachment in attachments.Items)
            {
                var attachmentData = _attachmentRepository.Get(attachment.AttachmentId);

                if (attachmentIds.Contains(attachment.Id))
                {
                    result.Add(new GetAttachmentResponse()
                    {
                        Data = attachmentData.Data,
                        Filename = attachmentData.Filename,
                        MimeType = attachmentData.MimeType,
                    });
                }
            }

            return new GetAttachmentsResponse()
            {
                Attachments = result,
                Success = true
            };
        }

        /// <summary>
        /// Gets the list of named cell defines for a project attachment.
        /// </summary>
        /// <param name="request">The request containing the spreadsheet ID.</param>
        /// <returns>Response containing the list of named cell defines.</returns>
        public SpreadsheetDefineListResponse GetSpreadsheetDefineList(
            RequestBase<GetSpreadsheetDefineListRequest> request)
        {
            var attachments = _projectAttachmentRepository.GetForRead(request.CurrentContext.ProjectId, false);

            // SpreadsheetId is compared with link Ids, the same way GetAttachment matches
            // AttachmentId.
            var projectAttachment = attachments.Items.FirstOrDefault(i => i.Id == request.Request.SpreadsheetId);

            if (projectAttachment == null)
            {
                throw new IndexOutOfRangeException(
                    $"Attachment {request.Request.SpreadsheetId} does not exist in ProjectAttachments for project {request.CurrentContext.ProjectId}.");
            }

            // The response echoes the requested id, so callers can tell which spreadsheet the
            // defines belong to.
            return new SpreadsheetDefineListResponse()
            {
                SpreadsheetId = request.Request.SpreadsheetId,
                SpreadsheetDefines = projectAttachment.NamedCellDefineList.Items.Select(nc => _dtoService.ToDto(nc))
                    .ToList(),
                Success = true
            };
        }

        /// <summary>
        /// Takes Id, comment and named cells from the project link, and AttachmentId, name and MIME
        /// type from the stored metadata. The file's Filename becomes the DTO's Name.
        /// </summary>
        private ProjectAttachmentDto MapToDto(Entities.AttachmentAggregate.Attachment data,
            Entities.ProjectAttachmentsAggregate.IProjectAttachment projectAttachment)
        {
            return new ProjectAttachmentDto
            {
                Id = projectAttachment.Id,
                AttachmentId = data.Id,
                Name = data.Filename,
                MimeType = data.MimeType,
                Comment = projectAttachment.Comment,
                NamedCells = projectAttachment.NamedCellDefineList.Items.Select(nc => _dtoService.ToDto(nc)).ToList()
            };
        }
    }
}
