/*
 * Provider of project and folder information. It offers lookups by id, full listings, a name
 * check, and checks that a project exists on a server.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface IProjectsProvider : IModelDataProvider
    {
        bool ProjectNameExists(string projectName);
        ProjectInfoDataModel GetProjectForId(Guid id);
        IEnumerable<ProjectInfoDataModel> GetProjects();
        FolderDataModel GetFolderForId(Guid id);
        /// <summary>
        /// Both include flags default to false when omitted.
        /// </summary>
        IEnumerable<FolderDataModel> GetFolders(bool includeRoot = false, bool includeShowAllFolders = false);
        /// <summary>
        /// Existence can be checked on the current server or on a server named by its URI.
        /// </summary>
        bool CheckProjectExistsOnCurrentServer(Guid projectId);
        bool CheckProjectExistsOnServerWithUri(string serverUri, Guid projectId);
    }
}
