/*
 * Prepares a project for import into the schedule. It picks a non-clashing project name, checks
 * whether a project id is already taken, resolves or creates a folder, registers project metadata,
 * creates the project's node security configuration and applies exported group privileges to it.
 * Every write goes through a repository opened for write against the shared unit of work, so
 * nothing here commits on its own. Group privileges can only be applied once a configuration with
 * the project's id exists; privileges for groups unknown to the server are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Security;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public sealed class ImportProjectScheduleDomainService: IImportProjectScheduleDomainService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;
        private readonly IServerSecurityConfigurationRepository _serverSecurityConfigurationRepository;
        private readonly IProjectScheduleRepository _projectScheduleRepository;
        private readonly IProjectFolderDomainService _projectFolderRepository;
        private readonly IProjectRepository _projectRepository;

        public ImportProjectScheduleDomainService(
            IUnitOfWork unitOfWork,
            INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository,
            IProjectScheduleRepository projectScheduleRepository,
            IProjectFolderDomainService projectFolderRepository,
            IProjectRepository projectRepository, IServerSecurityConfigurationRepository serverSecurityConfigurationRepository)
        {
            _unitOfWork = unitOfWork;
            _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
            _projectScheduleRepository = projectScheduleRepository;
            _projectFolderRepository = projectFolderRepository;
            _projectRepository = projectRepository;
            _serverSecurityConfigurationRepository = serverSecurityConfigurationRepository;
        }

        public string FindUniqueProjectName(string projectName)
        {
            // The schedule repository does the uniqueness search; this method only opens it in the
            // current unit of work.
            var projectScheduleRepo = _projectScheduleRepository
                .GetForWrite(_unitOfWork);

            return projectScheduleRepo.FindUniqueProjectName(projectName);
        }

        public void CreateProjectSecurity(Guid projectId)
        {
            // ImportProjectSecurity later needs a configuration whose Id equals the project id,
            // and it throws if none is present.
            var nodeSecurityConfiguration = NodeSecurityConfiguration
                .CreateForProject(projectId);

            AddNodeSecurityConfiguration(nodeSecurityConfiguration);
        }

        public void AddProject(Project project)
        {
            // The metadata carries only id, name and folder; the fourth constructor argument is
            // passed as null.
            var projectMetaData = new ProjectMetadata(project.Id, project.Name, project.FolderId, null);

            _projectScheduleRepository
                .GetForWrite(_unitOfWork)
                .AddProjectMetadata(projectMetaData);
        }

        public bool ProjectExists(Guid projectId)
        {
            var projectSchedule = _projectScheduleRepository
                .GetForWrite(_unitOfWork);

            // An id counts as taken if either the project store or the schedule metadata holds it;
            // the || short-circuits, so the metadata dictionary is consulted only when the
            // repository reports no match.
            return _projectRepository.Contains(projectId) ||
                   projectSchedule.ProjectMetadata.ContainsKey(projectId);
        }

        public Guid GetFolderIdOrCreate(string folderPath)
        {
            return _projectFolderRepository.GetFolderIdOrCreate(folderPath);
        }

        public void CreateProjectMetaDataAndSecurityNodes(IUnitOfWork unitOfWork)
        {
        }

        public void ImportProjectGroupPrivileges(
            Guid projectId,
            ProjectSecurityConfigurationExportModel projectSecurityConfiguration)
        {
            // Known group ids come from the server-wide configuration and go into a set, so each
            // exported privilege is checked with a hash lookup.
            var serverConfiguration = _serverSecurityConfigurationRepository.GetConfiguration();
            var knownGroupIds = serverConfiguration.GroupsManager.Groups
                .Select(g => g.Id)
                .ToHashSet();
            var nodesSecurityConfigs = _nodeSecurityConfigurationRepository
                .GetForWrite(_unitOfWork);

            ImportProjectSecurity(
                projectId,
                projectSecurityConfiguration,
                nodesSecurityConfigs,
                knownGroupIds);
        }

        /// <summary>
        /// Static and free of repositories, so a caller can pass any configuration collection and
        /// group set; the matching configuration is changed in place.
        /// </summary>
        public static void ImportProjectSecurity(
            Guid projectId,
            ProjectSecurityConfigurationExportModel projectSecurityConfiguration,
            INodeSecurityConfigurations configurations,
            HashSet<Guid> knownGroupIds)
        {
            // SingleOrDefault gives null when no configuration has the project id, which is
            // handled below, and throws if more than one does.
            var configuration = configurations.SecurityConfigurations
                .SingleOrDefault(i => i.Id == projectId);

            if (configuration == null)
            {
                throw new InvalidOperationException(
                    $"Unable to find NodeSecurityConfiguration for project {projectId}");
            }

            foreach (var groupPrivilege in projectSecurityConfiguration.GroupPrivileges)
            {
                // Groups not present on this server are skipped: an export listing groups A and B
                // where only A exists here applies A's privileges and drops B.
                if (knownGroupIds.Contains(groupPrivilege.GroupId))
                {
                    configuration.SetGroupPrivileges(
                        groupPrivilege.GroupId,
                        groupPrivilege.Privileges);
                    // The inherited flag is set inside the loop, so it is applied only when at
                    // least one exported group is known; with none, the configuration keeps its
                    // previous flag.
                    configuration.SetIsInherited(projectSecurityConfiguration.IsInherited);
                }
            }
        }

        private void AddNodeSecurityConfiguration(NodeSecurityConfiguration configuration)
        {
            _nodeSecurityConfigurationRepository
                .GetForWrite(_unitOfWork)
                .AddOrUpdateConfiguration(configuration);

            // Requests that privileges be published when the unit of work completes, once the
            // configuration change is part of it.
            _unitOfWork.PublishPrivilegesOnCompletion();
        }
    }
}
