/*
 * Serves project-management queries that are not tied to one open project: the deployment
 * environment, project-name availability, project and folder listings, access and protection
 * checks, and whether attachments or save points exist. Most methods wrap the incoming request
 * with the current context in a RequestBase, pass it to the project or attachment query domain
 * service, and return that service's response unchanged. The exceptions are IsProjectNameInUse,
 * which passes the bare request, GetProjectFolderIds, which passes nothing, and GetProjects, which
 * builds its own request. GetEnvironment is the only method that works things out locally, reading
 * a configuration value.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class ProjectManagementQueryService : IProjectManagementQueryService
    {
        private readonly IProjectQueryDomainService _projectQueryDomainService;
        private readonly IProjectAttachmentQueryDomainService _projectAttachmentQueryDomainService;
        private readonly ICurrentContext _currentContext;

        public ProjectManagementQueryService(IProjectQueryDomainService projectQueryDomainService, IProjectAttachmentQueryDomainService projectAttachmentQueryDomainService, ICurrentContext currentContext)
        {
            _projectAttachmentQueryDomainService = projectAttachmentQueryDomainService;
            _currentContext = currentContext;
            _projectQueryDomainService = projectQueryDomainService;
        }

        public GetEnvironmentResponse GetEnvironment(GetEnvironmentRequest request)
        {
            // When the EnvironmentName setting is absent, "Dev" is used; the resulting text is
            // then mapped to a SupportedEnvironment value by its code.
            const string defaultEnvironment = "Dev";
            var environment = ApplicationConfigurationHelper.GetValueOrDefault("EnvironmentName", defaultEnvironment);
            var supportedEnvironment = environment.GetValueFromCode<SupportedEnvironment>();
            return new GetEnvironmentResponse
            {
                SupportedEnvironment = supportedEnvironment
            };
        }

        public IsProjectNameInUseResponse IsProjectNameInUse(IsProjectNameInUseRequest request)
        {
            // The request goes to the domain service as it is, without the current context.
            return _projectQueryDomainService.IsProjectNameInUse(request);
        }

        public GetProjectsResponse GetProjects(GetProjectsRequest request)
        {
            // The incoming request is ignored: a GetProjectsAvailableToUserRequest is built with
            // the context's user id. This call therefore always lists the caller's own projects,
            // whereas GetProjectsAvailableToUser forwards whatever UserId the request carries.
            return _projectQueryDomainService.GetProjects(new RequestBase<GetProjectsAvailableToUserRequest>(new GetProjectsAvailableToUserRequest {UserId = _currentContext.UserId}, _currentContext));
        }

        public GetProjectsResponse GetProjectsAvailableToUser(GetProjectsAvailableToUserRequest request)
        {
            return _projectQueryDomainService.GetProjectsAvailableToUser(new RequestBase<GetProjectsAvailableToUserRequest>(request, _currentContext));
        }

        public GetProjectIdsResponse GetProjectIdsAvailableToUser(GetProjectIdsAvailableToUserRequest request)
        {
            return _projectQueryDomainService.GetProjectIdsAvailableToUser(new RequestBase<GetProjectIdsAvailableToUserRequest>(request, _currentContext));
        }

        public GetProjectFoldersResponse GetProjectFolders(GetFoldersRequest request)
        {
            return _projectQueryDomainService.GetProjectFolders(new RequestBase<GetFoldersRequest>(request, _currentContext));
        }

        public GetProjectFolderIdsResponse GetProjectFolderIds(GetProjectFolderIdsRequest request)
        {
            // Neither the request nor the context is passed, so the folder id list is the same
            // whoever calls it.
            return _projectQueryDomainService.GetProjectFolderIds();
        }

        public HasAccessResponse HasAccess(HasAccessRequest request)
        {
            return _projectQueryDomainService.HasAccessToProject(new RequestBase<HasAccessRequest>(request, _currentContext));
        }

        public HasAttachmentsResponse HasAttachments(HasAttachmentsRequest request)
        {
            // Attachment and save-point presence checks go to the attachment query domain service,
            // not the project query domain service used by the other methods.
            return _projectAttachmentQueryDomainService.HasAttachments(new RequestBase<HasAttachmentsRequest>(request, _currentContext));
        }

        public HasProjectSavePointsResponse HasProjectSavePoints(HasProjectSavePointsRequest request)
        {
            return _projectAttachmentQueryDomainService.HasProjectSavePoints(new RequestBase<HasProjectSavePointsRequest>(request, _currentContext));
        }

        public IsProtectedResponse IsProtected(IsProtectedRequest request)
        {
            return _projectQueryDomainService.IsProjectProtected(new RequestBase<IsProtectedRequest>(request, _currentContext));
        }

        public CanAccessWithResponse CanAccessWith(CanAccessWithRequest request)
        {
            // The whole request travels with the context, so the domain service sees both the
            // supplied access data and the caller's identity.
            return _projectQueryDomainService.CanAccessProjectWithPayload(new RequestBase<CanAccessWithRequest>(request, _currentContext));
        }
    }
}
