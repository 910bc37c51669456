/*
 * Declares project and folder lifecycle operations. It covers creating projects from a DTO, as a
 * copy or from a save point, deleting projects, triggering calculations, and managing folders and
 * which folder a project uses. Each creation method returns a Project and reports any failure
 * reason through an out string.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IProjectManagementDomainService
    {
        /// <summary>
        /// Creates a new top level project
        /// </summary>
        Project CreateNewProject(CreateProjectDto dto, out string failureReason);

        /// <summary>
        /// Creates a new expert level project
        /// </summary>
        Project CreateNewExpertProjectProject(CreateProjectDto dto, out string failureReason);
        /// <summary>
        /// Takes the same CreateProjectDto as the two creation methods above.
        /// </summary>
        Project CreateProjectAsACopy(CreateProjectDto dto, out string failureReason);

        /// <summary>
        /// Unlike the DTO-based creators, this takes the source project and save point ids
        /// directly, and its out parameter is named failure. The optional userId defaults to null.
        /// </summary>
        Project CreateNewProjectFromSavePoint(Guid projectId, Guid projectSavePointId, bool includePreviousSavePoints, out string failure, Guid? userId = null);

        bool DeleteProject(Guid projectId);

        CalculateProjectResponse CalculateProject(Guid projectId);

        void CalculateProjectResources(Guid projectId);

        CalculateLinkedProjectsResponse CalculateLinkedProjects(Guid projectId);

        /// <summary>
        /// Returns the same CalculateProjectResponse type as CalculateProject.
        /// </summary>
        CalculateProjectResponse ForceCalculateProject(Guid projectId);

        CreateNewFolderResponse CreateNewProjectFolder(CreateNewFolderRequest createNewFolderRequest);

        DeleteFolderResponse DeleteFolder(Guid folderId);

        /// <summary>
        /// Returns the projects as a dictionary keyed by Guid.
        /// </summary>
        Dictionary<Guid, Project> GetProjectsUnderFolderNode(Guid folderId);

        UpdateFolderNameResponse UpdateFolderName(Guid folderId, string name);

        /// <summary>
        /// Returns the general StandardResponse, whereas the other folder methods return
        /// operation-specific response types.
        /// </summary>
        StandardResponse UpdateFolderParent(Guid folderId, Guid newParentFolderId);

        UpdateProjectsUseOfFolderResponse UpdateProjectsUseOfFolder(Guid projectId, Guid folderId);
    }
}
