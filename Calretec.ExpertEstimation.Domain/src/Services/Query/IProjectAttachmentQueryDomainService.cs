/*
 * Declares attachment queries for a project: existence checks, listing, fetching one or several,
 * spreadsheet define lists and save-point presence.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IProjectAttachmentQueryDomainService
    {
        /// <summary>
        /// Each member takes its request wrapped in RequestBase and returns a matching response
        /// type; none takes a bare Guid.
        /// </summary>
        HasAttachmentsResponse HasAttachments(RequestBase<HasAttachmentsRequest> request);
        GetAllAttachmentsResponse GetAllForProject(RequestBase<GetAllAttachmentsRequest> request);
        GetAttachmentResponse GetAttachment(RequestBase<GetAttachmentRequest> request);
        GetAttachmentsResponse GetAttachments(RequestBase<GetAttachmentsRequest> request);
        SpreadsheetDefineListResponse GetSpreadsheetDefineList(RequestBase<GetSpreadsheetDefineListRequest> request);
        AllAttachmentsExistResponse AllAttachmentsExist(RequestBase<AllAttachmentsExistRequest> request);
        /// <summary>
        /// Asks about save points even though it sits with the attachment queries, using the same
        /// RequestBase pattern.
        /// </summary>
        HasProjectSavePointsResponse HasProjectSavePoints(RequestBase<HasProjectSavePointsRequest> request);
    }
}
