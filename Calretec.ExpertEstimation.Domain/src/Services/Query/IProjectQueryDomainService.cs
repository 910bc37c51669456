/*
 * Declares project-level queries: lock ids, totals, dependency and access checks, names, folders,
 * project lists and name-in-use checks.
 */
using System;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IProjectQueryDomainService
    {
        /// <summary>
        /// Most members take a RequestBase-wrapped request and return a dedicated response type.
        /// ProjectsDependOnThisProject, GetProjectFolderIds and IsProjectNameInUse are the
        /// exceptions.
        /// </summary>
        GetProjectLockIdResponse GetProjectLockId(RequestBase<GetProjectLockIdRequest> request);
        GetProjectSummaryLockIdResponse GetProjectSummaryLockId(RequestBase<GetProjectSummaryLockIdRequest> request);
        GetProjectTotalResponse GetProjectTotal(RequestBase<GetProjectTotalRequest> request);
        /// <summary>
        /// Takes a bare project id and returns a plain bool, not a response DTO.
        /// </summary>
        bool ProjectsDependOnThisProject(Guid projectId);

        HaveProjectResourcesBeenCalculatedResponse HaveProjectResourcesBeenCalculated(
            RequestBase<HaveProjectResourcesBeenCalculatedRequest> request);

        GetProjectNamesByIdResponse GetProjectNamesById(RequestBase<GetProjectNamesByIdRequest> request);
        GetProjectsResponse GetProjectsAvailableToUser(RequestBase<GetProjectsAvailableToUserRequest> request);
        GetProjectIdsResponse GetProjectIdsAvailableToUser(RequestBase<GetProjectIdsAvailableToUserRequest> request);
        IsProtectedResponse IsProjectProtected(RequestBase<IsProtectedRequest> request);
        HasAccessResponse HasAccessToProject(RequestBase<HasAccessRequest> request);
        CanAccessWithResponse CanAccessProjectWithPayload(RequestBase<CanAccessWithRequest> request);
        /// <summary>
        /// Takes the same request type as GetProjectsAvailableToUser and returns the same response
        /// type.
        /// </summary>
        GetProjectsResponse GetProjects(RequestBase<GetProjectsAvailableToUserRequest> request);
        /// <summary>
        /// The request is optional and defaults to null, so callers may omit it.
        /// </summary>
        GetProjectFoldersResponse GetProjectFolders(RequestBase<GetFoldersRequest> request = null);
        /// <summary>
        /// Takes no argument at all.
        /// </summary>
        GetProjectFolderIdsResponse GetProjectFolderIds();
        /// <summary>
        /// The request is passed unwrapped, not inside RequestBase.
        /// </summary>
        IsProjectNameInUseResponse IsProjectNameInUse(IsProjectNameInUseRequest request);
	}
}
