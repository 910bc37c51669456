/*
 * Groups the persistence and security steps a project import relies on. These cover checking for
 * and adding a project, picking a unique project name, and resolving or creating a folder by path.
 * They also create security and metadata nodes through a unit of work and import group privileges.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public interface IImportProjectScheduleDomainService
    {
        string FindUniqueProjectName(string projectName);
        void CreateProjectSecurity(Guid projectId);
        void AddProject(Project project);
        bool ProjectExists(Guid projectId);
        Guid GetFolderIdOrCreate(string folderPath);
        void CreateProjectMetaDataAndSecurityNodes(IUnitOfWork unitOfWork);
        void ImportProjectGroupPrivileges(Guid projectId, ProjectSecurityConfigurationExportModel projectSecurityConfiguration);
    }
}
