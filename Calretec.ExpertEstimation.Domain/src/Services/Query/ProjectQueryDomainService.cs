/*
 * Answers read-only questions about projects and project folders by loading projects, project
 * results, folder sets or project metadata through injected repositories and query services, then
 * copying a few fields into response objects. Several methods take the project id from the
 * request's current context, while others read it from the request body, so they can ask about a
 * project other than the current one. Project lists depend on the server security state: with
 * security on, the ids come from the security service for the given user, and otherwise
 * GetProjects or GetProjectIds cover every project. Access checks compare a project's stored
 * password hash and access token with what the caller or a linking parent project holds. The only
 * shared state is the set of services passed in once through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ProjectQueryDomainService : DomainService, IProjectQueryDomainService
    {
        /// <summary>
        /// Each dependency is set once in the constructor and is read-only afterwards.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IResourceCalculationSheetCalculationResultsRepository _calculationSheetResultsRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IProjectFoldersRepository _projectFoldersRepository;
        private readonly IProjectResultRepository _projectResultRepository;
        private readonly IProjectInfoDtoDomainService _projectInfoDtoDomainService;
        private readonly IProjectFolderDtoDomainService _projectFolderDtoDomainService;
        private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;

        public ProjectQueryDomainService(IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IResourceCalculationSheetCalculationResultsRepository calculationSheetResultsRepository,
            IProjectRepository projectRepository,
            IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
            IProjectFoldersRepository projectFoldersRepository,
            IProjectResultRepository projectResultRepository,
            IProjectInfoDtoDomainService projectInfoDtoDomainService,
            IProjectFolderDtoDomainService projectFolderDtoDomainService,
            ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _calculationSheetResultsRepository = calculationSheetResultsRepository;
            _projectRepository = projectRepository;
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _projectFoldersRepository = projectFoldersRepository;
            _projectResultRepository = projectResultRepository;
            _projectInfoDtoDomainService = projectInfoDtoDomainService;
            _projectFolderDtoDomainService = projectFolderDtoDomainService;
            _securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
        }

        public GetProjectLockIdResponse GetProjectLockId(RequestBase<GetProjectLockIdRequest> request)
        {
            // The id comes from the request's current context, not from the request body.
            var project = _projectRepository.GetForRead(request.CurrentContext.ProjectId, false);

            return new GetProjectLockIdResponse{ProjectLockId = project.LockId};
        }

        public GetProjectSummaryLockIdResponse GetProjectSummaryLockId(RequestBase<GetProjectSummaryLockIdRequest> request)
        {
            var project = _projectRepository.GetForRead(request.CurrentContext.ProjectId, false);

            return new GetProjectSummaryLockIdResponse{ProjectSummaryLockId = project.SummaryLockId};
        }

        public GetProjectTotalResponse GetProjectTotal(RequestBase<GetProjectTotalRequest> request)
        {
            var projectResults = _projectResultRepository.GetForRead(request.CurrentContext.ProjectId, false);

            return new GetProjectTotalResponse{ProjectTotal = projectResults.ProjectTotal};
        }

        public bool ProjectsDependOnThisProject(Guid projectId)
        {
            var projects = _projectScheduleQueryDomainService.GetAllProjects();
            // A project that lists itself in LinkedProjects is excluded by the Id check, so
            // self-links never count as a dependency.
            var listOfProjectsThatDependOnThisOne = projects.Any(p => p.Id != projectId && p.LinkedProjects.ContainsKey(projectId));
            var doesProjectExist = projects.Any(p => p.Id == projectId);
            // True only when another project links to this id and the project itself is still in
            // the list. Example: if B links to A and A is present, the result is true; if A is
            // gone, it is false even though B still links to it.
            return listOfProjectsThatDependOnThisOne && doesProjectExist;
        }

        public HaveProjectResourcesBeenCalculatedResponse HaveProjectResourcesBeenCalculated(RequestBase<HaveProjectResourcesBeenCalculatedRequest> request)
        {
            // Reads ProjectIdToScan from the body, so any project can be checked, not only the
            // current one.
            var results = _projectResultRepository.GetForRead(request.Request.ProjectIdToScan, false);
            if (results == null)
            {
                throw new ExpertEstimationException(string.Format("Project results with Id: {0} was not found", request.Request.ProjectIdToScan));
            }
            return new HaveProjectResourcesBeenCalculatedResponse
            {
                Result = new ProjectCalculationStatusesDto
                {
                    ResourcesCalculated = results.IsCalculatedForResources
                }
            };
        }

        public GetProjectNamesByIdResponse GetProjectNamesById(RequestBase<GetProjectNamesByIdRequest> request)
        {
            var projects = _projectScheduleQueryDomainService.GetProjectMetaDataById();

            // Null or empty metadata yields an empty map; otherwise each metadata value is keyed
            // by its own Id.
            var result = projects.IsNullOrEmpty() ? new Dictionary<Guid, string>() : projects.Values.ToDictionaryWithCapacity(k => k.Id, v => v.Name);

            return new GetProjectNamesByIdResponse {ProjectNamesAndIds = new ProjectNamesAndIdDto {ProjectNamesByProjectId = result}};
        }

        public GetProjectsResponse GetProjectsAvailableToUser(RequestBase<GetProjectsAvailableToUserRequest> request)
        {
            var securityEnabled = _securityConfigurationQueryDomainService.GetServerSecurityState().SecurityEnabled;
            if (securityEnabled)
            {
                //All projects available to the user.
                var projectsForUser = request.Request.ProjectIds.IsNullOrEmpty()
                    ? _securityConfigurationQueryDomainService.GetProjectsAvailableToUser(request.Request.UserId)
                    : _securityConfigurationQueryDomainService.GetProjectsAvailableToUser(request.Request.UserId).Where(p => request.Request.ProjectIds.Contains(p)).ToArray();

                var projects = _projectRepository.GetManyForRead(projectsForUser, false);
                // Results are keyed by project id so that each loaded project can be paired with
                // its own result below, which needs a result for every project.
                var projectResults = _projectResultRepository.GetManyForRead(projectsForUser, false).ToDictionaryWithCapacity(p => p.Id, p => p);

                return new GetProjectsResponse { ProjectMetadata = projects.Select(p => _projectInfoDtoDomainService.ToDto(p, projectResults[p.Id])).ToList() };
            }
            // With security off, the UserId is ignored and only the ProjectIds filter applies.
            return GetProjects(request);
        }

        public GetProjectIdsResponse GetProjectIdsAvailableToUser(RequestBase<GetProjectIdsAvailableToUserRequest> request)
        {
            var securityEnabled = _securityConfigurationQueryDomainService.GetServerSecurityState().SecurityEnabled;
            if (securityEnabled)
            {
                // Unlike the project list above, no ProjectIds filter applies here, so every id
                // the user may see is returned.
                var projectIds = _securityConfigurationQueryDomainService.GetProjectsAvailableToUser(request.Request.UserId).ToList();

                return new GetProjectIdsResponse { ProjectIds = projectIds};
            }
            return GetProjectIds();
        }

        public IsProtectedResponse IsProjectProtected(RequestBase<IsProtectedRequest> request)
        {
            var projectId = request.Request.ProjectId;

            var projects = _projectScheduleQueryDomainService.GetProjects(new[] { projectId });
            // The lookup is for one id, so an empty result means the project is unknown; otherwise
            // the first entry is that project.
            if (projects.None())
            {
                throw new ExpertEstimationException("Project does not exist.");
            }

            var project = projects[0];

            // A project counts as protected when its password hash is not blank; the read-only
            // flag is passed through unchanged.
            return new IsProtectedResponse { IsProtected = project.PasswordHash.IsNotNullOrWhiteSpace(), AllowReadOnlyAccess = project.AllowReadOnlyAccess };
        }

        public HasAccessResponse HasAccessToProject(RequestBase<HasAccessRequest> request)
        {
            // The parent is the project that holds the link, and the external project is the one
            // being reached through that link.
            var parentProjectId = request.Request.ProjectId;
            var externalProjectId = request.Request.ExternalProjectId;
            
            var parentProject = _projectRepository.GetForRead(parentProjectId, false);
            var project = _projectScheduleQueryDomainService.GetProjects(new[] { externalProjectId });
            if (project.None())
            {
                throw new ExpertEstimationException("Project does not exist.");
            }

            var externalProject = project[0];

            // An unprotected external project is always accessible, whatever the parent holds.
            if (externalProject.PasswordHash.IsNullOrWhiteSpace())
            {
                return new HasAccessResponse { HasAccess = true, AllowReadOnlyAccess = externalProject.AllowReadOnlyAccess };
            }

            // A protected project grants access only when the token the parent stored for it
            // equals the project's current AccessToken. Example: if the stored token is "x" and
            // the project's token is now "y", access is refused, so changing the token cuts off
            // existing links.
            var hasAccessToken = parentProject.LinkedProjects.TryGetValue(externalProjectId, out var token);
            if (hasAccessToken && project[0].AccessToken == token)
            {
                return new HasAccessResponse { HasAccess = true, AllowReadOnlyAccess = externalProject.AllowReadOnlyAccess };
            }

            // When access is denied, read-only access is reported as false as well.
            return new HasAccessResponse { HasAccess = false, AllowReadOnlyAccess = false };
        }

        public CanAccessWithResponse CanAccessProjectWithPayload(RequestBase<CanAccessWithRequest> request)
        {
            var projectId = request.Request.ProjectId;

            var projects = _projectScheduleQueryDomainService.GetProjects(new[] { projectId });
            if (projects.None())
            {
                throw new ExpertEstimationException("Project does not exist.");
            }

            var project = projects[0];

            // The payload is converted from its transport form before it is compared with the
            // stored password.
            return new CanAccessWithResponse { CanAccess = project.IsPassword(request.Request.AccessPayload.FromTransportPayload()) };
        }

        public GetProjectsResponse GetProjects(RequestBase<GetProjectsAvailableToUserRequest> request)
        {
            // An empty or missing id list means all projects; otherwise only the listed ids are
            // loaded.
            var projects = request.Request.ProjectIds.IsNullOrEmpty() ? _projectScheduleQueryDomainService.GetAllProjects() : _projectScheduleQueryDomainService.GetProjects(request.Request.ProjectIds.ToArray());
            var projectIds = projects.Select(i => i.Id).ToArray();
            // Results are indexed by id, so every returned project must have a matching result
            // entry.
            var projectResults = _projectResultRepository.GetManyForRead(projectIds, true).ToDictionaryWithCapacity(p => p.Id, p => p);
            return new GetProjectsResponse { ProjectMetadata = projects.Select(p => _projectInfoDtoDomainService.ToDto(p, projectResults[p.Id])).ToList() };
        }

        private GetProjectIdsResponse GetProjectIds()
        {
            var projectIds = _projectScheduleQueryDomainService.GetAllProjectIds().ToList();
            return new GetProjectIdsResponse { ProjectIds = projectIds };
        }

        public GetProjectFoldersResponse GetProjectFolders(RequestBase<GetFoldersRequest> request = null)
        {
            var folders = _projectFoldersRepository.GetForRead();

            var response = new GetProjectFoldersResponse
            {
                ProjectFolders = folders.Folders.Where(f => request == null || request.Request.FolderIds.IsNullOrEmpty() || request.Request.FolderIds.Contains(f.Id))
                    .Select(f => _projectFolderDtoDomainService.ToDto(f)).ToList()
            };

            // Every folder asked for: the root (where folders and projects without a parent sit),
            // which the store does not always hold, and the folder that shows all projects.
            if (request == null || request.Request.FolderIds.IsNullOrEmpty())
            {
                if (!folders.FoldersById.ContainsKey(ProjectFolder.RootFolderId))
                {
                    // The synthetic root goes at index 0 and uses its own id as its parent.
                    response.ProjectFolders.Insert(0, new ProjectFolderDto { Id = ProjectFolder.RootFolderId, Name = "Projects", ParentId = ProjectFolder.RootFolderId, IsRoot = true });
                }

                // The show-all folder is appended after the stored folders as a child of the root.
                response.ProjectFolders.Add(new ProjectFolderDto { Id = ProjectFolder.ShowAllProjectsFolderId, Name = "All Projects", ParentId = ProjectFolder.RootFolderId, IsShowAllProjects = true });
            }

            return response;
        }

        public GetProjectFolderIdsResponse GetProjectFolderIds()
        {
            var folders = _projectFoldersRepository.GetForRead();
            // Only stored folder ids are listed here, so the show-all folder and any root that is
            // not stored are absent.
            return new GetProjectFolderIdsResponse { ProjectFolderIds = folders.FoldersById.Keys.ToArray() };
        }

        public IsProjectNameInUseResponse IsProjectNameInUse(IsProjectNameInUseRequest request)
        {
            var foundProjectMetaData = _projectScheduleQueryDomainService.GetProjectWithName(request.ProjectName);

            // When no project has the name, the lookup returns null, so IsInUse is false and both
            // ProjectId and ProjectName are null.
            var isInUseResponse = new IsProjectNameInUseResponse
                {IsInUse = foundProjectMetaData != null, ProjectId = foundProjectMetaData?.Id, ProjectName = foundProjectMetaData?.Name};

            return isInUseResponse;
        }
    }
}
