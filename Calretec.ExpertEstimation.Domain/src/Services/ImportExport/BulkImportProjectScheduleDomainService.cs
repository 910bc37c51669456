/*
 * Collects the projects, folders, names and group privileges of a bulk import in memory, then
 * writes them into the stored aggregates in one pass. Callers reserve names with
 * FindUniqueProjectName, resolve folders with GetFolderIdOrCreate, and record each project and its
 * privileges with AddProject and ImportProjectGroupPrivileges.
 * CreateProjectMetaDataAndSecurityNodes must run after those calls, because it consumes the state
 * they built up. Shared state is touched only under _lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport;

public sealed class BulkImportProjectScheduleDomainService
    : IImportProjectScheduleDomainService
{
    private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;
    private readonly IProjectScheduleRepository _projectScheduleRepository;
    private readonly IProjectFoldersRepository _projectFoldersRepository;
    private readonly IProjectRepository _projectRepository;
    private readonly IServerSecurityConfigurationRepository _serverSecurityConfigurationRepository;
    /// <summary>
    /// Created on the first GetFolderIdOrCreate call; while it stays null, no folders are written
    /// at the end.
    /// </summary>
    private IProjectFolders? _projectFolders;

    /// <summary>
    /// Guards the folder copy and the three collections below; every method that reads or changes
    /// them takes this lock.
    /// </summary>
    private readonly object _lock = new object();

    private readonly List<IProjectMetadata> _project = new List<IProjectMetadata>();
    /// <summary>
    /// Group privileges per project id, applied only after all projects are recorded.
    /// </summary>
    private readonly Dictionary<Guid, ProjectSecurityConfigurationExportModel> _projectSecurity = new Dictionary<Guid, ProjectSecurityConfigurationExportModel>();

    /// <summary>
    /// Names handed out in this run, compared ignoring case under the current culture, so "Bridge"
    /// and "bridge" clash. It starts empty, so only names reserved through this instance count.
    /// </summary>
    private readonly HashSet<string> _projectNames = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

    public BulkImportProjectScheduleDomainService(
        INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository,
        IProjectScheduleRepository projectScheduleRepository,
        IProjectFoldersRepository projectFoldersRepository,
        IProjectRepository projectRepository,
        IServerSecurityConfigurationRepository serverSecurityConfigurationRepository
    )
    {
        _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
        _projectScheduleRepository = projectScheduleRepository;
        _projectFoldersRepository = projectFoldersRepository;
        _projectRepository = projectRepository;
        _serverSecurityConfigurationRepository = serverSecurityConfigurationRepository;
    }

    public string FindUniqueProjectName(string projectName)
    {
        lock (_lock)
        {
            // HashSet.Add returns false for a taken name, so one call both detects a clash and
            // reserves a free name.
            if (_projectNames.Add(projectName))
            {
                return projectName;
            }

            // A clashing name becomes a variant checked against the reserved names; the variant is
            // reserved too, and if it is still taken an exception is thrown.
            string newName = projectName.ToUniqueString(_projectNames, StringComparison.CurrentCultureIgnoreCase);
            if (_projectNames.Add(newName))
            {
                return newName;
            }

            throw new InvalidOperationException("Cannot create unique project name");
        }
    }

    public void AddProject(Project project)
    {
        lock (_lock)
        {
            _project.Add(new ProjectMetadata(project.Id, project.Name, project.FolderId));
        }
    }

    public bool ProjectExists(Guid projectId)
    {
        lock (_lock)
        {
            // Looks only at projects recorded in this run, not at the repository, with a linear
            // scan.
            return _project.Any(item => item.Id == projectId);
        }
    }

    public Guid GetFolderIdOrCreate(string folderPath)
    {
        lock (_lock)
        {
            // The read copy is loaded once and reused, so later calls work on the same in-memory
            // list, including folders added by earlier calls.
            _projectFolders ??= new InMemoryProjectFolders(_projectFoldersRepository.GetForRead());
            return ProjectFolderDomainService.FolderIdOrCreate(folderPath, _projectFolders);
        }
    }

    public void CreateProjectSecurity(Guid projectId)
    {
    }

    public void CreateProjectMetaDataAndSecurityNodes(IUnitOfWork unitOfWork)
    {
        Log.Information("Importing Project Folders and Metadata Starting");

        ProjectSchedule? projectSchedule = _projectScheduleRepository.GetForWrite(unitOfWork);
        INodeSecurityConfigurations nodeSecurityConfigurations =
            _nodeSecurityConfigurationRepository.GetForWrite(unitOfWork);

        lock (_lock)
        {
            // New folders exist only in the in-memory copy until here; the check below skips
            // folders loaded from the repository that are already stored.
            if (_projectFolders is not null)
            {
                // We might have created new Project Folders, add them
                ProjectFolders projectFolders = _projectFoldersRepository.GetForWrite(unitOfWork);
                foreach (IProjectFolder folder in _projectFolders.GetExistingFolders())
                {
                    if (!projectFolders.FolderExists(folder.Id, folder.Name, folder.ParentId))
                    {
                        projectFolders.AddFolder(folder.Id, folder.Name, folder.ParentId);
                    }
                }
            }

            foreach (var projectMetadata in _project)
            {
                // A project recorded by AddProject whose own import did not finish is skipped, so
                // no security node or metadata points to a missing project.
                if (!_projectRepository.Contains(projectMetadata.Id))
                {
                    Log.Warning(
                        "Project was included in temp metadata, project itself does not exist, likely import failed for {projectName}",
                        projectMetadata.Name);
                    continue;
                    // project does not exist, so we will not add the configuration or project metadata
                }

                NodeSecurityConfiguration configuration =
                    NodeSecurityConfiguration.CreateForProject(projectMetadata.Id);
                nodeSecurityConfigurations.AddOrUpdateConfiguration(configuration);

                projectSchedule!.AddProjectMetadata(projectMetadata);
            }

            // Global group privileges
            if (_projectSecurity.Count > 0)
            {
                // Global group ids are gathered once into a set and passed to each project's
                // privilege import, rather than read again per project.
                HashSet<Guid> globalGroupsIds = _serverSecurityConfigurationRepository.GetConfiguration().GroupsManager
                    .Groups.Select(g => g.Id)
                    .ToHashSet();

                foreach (KeyValuePair<Guid, ProjectSecurityConfigurationExportModel> entry in _projectSecurity)
                {
                    Guid projectId = entry.Key;
                    ProjectSecurityConfigurationExportModel projectSecurityConfiguration = entry.Value;

                    ImportProjectScheduleDomainService.ImportProjectSecurity(
                        projectId,
                        projectSecurityConfiguration,
                        nodeSecurityConfigurations,
                        globalGroupsIds);
                }
            }
        }

        Log.Information("Importing Project Folders and Metadata Finished");
    }

    public void ImportProjectGroupPrivileges(Guid projectId, ProjectSecurityConfigurationExportModel projectSecurityConfiguration)
    {
        lock (_lock)
        {
            // Dictionary.Add throws if privileges for the same project id are recorded twice.
            _projectSecurity.Add(projectId, projectSecurityConfiguration);
        }
    }

    /// <summary>
    /// Folder list that grows without touching storage; it starts as a copy of the stored folders
    /// so lookups also see existing ones.
    /// </summary>
    private sealed class InMemoryProjectFolders
        : IProjectFolders,
          IGetPersisted
    {
        private readonly List<IProjectFolder> _folders;

        public InMemoryProjectFolders(ProjectFolders folders)
        {
            _folders = folders.FoldersById.Values.ToList<IProjectFolder>();
        }

        public IProjectFolder AddFolder(string name, Guid parentFolderId)
        {
            // A fresh Guid keeps new folders from colliding with ids of stored folders.
            var folder = new ProjectFolder(Guid.NewGuid(), name, parentFolderId);
            _folders.Add(folder);
            return folder;
        }

        public IProjectFolder[] GetExistingFolders()
        {
            return _folders.ToArray();
        }
    }
}
