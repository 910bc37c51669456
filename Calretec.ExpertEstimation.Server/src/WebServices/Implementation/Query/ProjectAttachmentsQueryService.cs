/*
 * Serves project attachment queries: all attachments of the project, one attachment, several by
 * id, and a spreadsheet's define list. Each method wraps the incoming request together with the
 * injected current context in a RequestBase. It then returns the domain service's response
 * unchanged, so which context values apply is decided there, not in this class.
 */
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class ProjectAttachmentsQueryService : IProjectAttachmentsQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly Calretec.ExpertEstimation.Domain.Services.Query.IProjectAttachmentQueryDomainService _queryDomainService;

        public ProjectAttachmentsQueryService(ICurrentContext currentContext,
            Calretec.ExpertEstimation.Domain.Services.Query.IProjectAttachmentQueryDomainService queryDomainService)
        {
            _currentContext = currentContext;
            _queryDomainService = queryDomainService;
        }

        /// <summary>
        /// This method maps to the domain's GetAllForProject, while GetAttachmentsById below maps
        /// to GetAttachments, so the names cross over between the two layers.
        /// </summary>
        public GetAllAttachmentsResponse GetAttachments(GetAllAttachmentsRequest request)
        {
            return _queryDomainService.GetAllForProject(new Dtos.RequestBase<GetAllAttachmentsRequest>(request, _currentContext));
        }

        public GetAttachmentResponse GetAttachment(GetAttachmentRequest request)
        {
            return _queryDomainService.GetAttachment(new Dtos.RequestBase<GetAttachmentRequest>(request, _currentContext));
        }

        public GetAttachmentsResponse GetAttachmentsById(GetAttachmentsRequest request)
        {
            return _queryDomainService.GetAttachments(new Dtos.RequestBase<GetAttachmentsRequest>(request, _currentContext));
        }

        /// <summary>
        /// Follows the same wrapping pattern to fetch the define list of a spreadsheet attachment.
        /// </summary>
        public SpreadsheetDefineListResponse GetSpreadsheetDefines(GetSpreadsheetDefineListRequest request)
        {
            return _queryDomainService.GetSpreadsheetDefineList(new Dtos.RequestBase<GetSpreadsheetDefineListRequest>(request, _currentContext));
        }
    }
}
