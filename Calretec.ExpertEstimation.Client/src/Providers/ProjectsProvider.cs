/*
 * Holds the projects and folders as data models in two id-keyed dictionaries that share one lock.
 * Every getter calls EnsureLoaded, so the first read fetches both lists synchronously on the
 * calling thread. Server messages patch the dictionaries only after a load has completed. Each
 * applied change is then published through the client event broker once the lock is released. The
 * name and existence checks skip the cache and ask the server each time.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// The server's projects and project folders, loaded on first use (the open and new project
    /// screens need them before any project is open) and kept current from the server's project
    /// and folder messages; each change is republished as a client message.
    /// </summary>
    public class ProjectsProvider : IProjectsProvider,
        IHandle<ProjectCreatedMessage>,
        IHandle<ProjectDetailsChangedMessage>,
        IHandle<ProjectDeletedMessage>,
        IHandle<ProjectIsArchivedChangedMessage>,
        IHandle<ProjectProtectionChangeMessage>,
        IHandle<ProjectTotalChangedMessage>,
        IHandle<ProjectFoldersCreatedMessage>,
        IHandle<ProjectFoldersUpdatedMessage>,
        IHandle<ProjectFoldersDeletedMessage>,
        IHandle<RefreshProjectsListClientMessage>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IProjectManagementQueryService _projectManagementQueryService;
        private readonly IProjectDetectiveQueryService _projectDetectiveQueryService;
        private readonly IProjectDetective _projectDetective;

        /// <summary>
        /// Guards both dictionaries and the writes to IsLoaded in Clear and Load; getters copy
        /// values out while holding it.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Keyed by project id, so a second entry with the same id overwrites the first instead of
        /// throwing.
        /// </summary>
        private readonly Dictionary<Guid, ProjectInfoDataModel> _projects = new Dictionary<Guid, ProjectInfoDataModel>();
        private readonly Dictionary<Guid, FolderDataModel> _folders = new Dictionary<Guid, FolderDataModel>();

        public ProjectsProvider(IClientEventBroker clientEventBroker,
            IProjectManagementQueryService projectManagementQueryService,
            IProjectDetectiveQueryService projectDetectiveQueryService,
            IProjectDetective projectDetective)
        {
            _clientEventBroker = clientEventBroker;
            _projectManagementQueryService = projectManagementQueryService;
            _projectDetectiveQueryService = projectDetectiveQueryService;
            _projectDetective = projectDetective;
        }

        /// <summary>
        /// Set true only by a completed Load and false by Clear. The handlers read it without the
        /// lock and drop messages while it is false, because the next load brings the current lists
        /// from the server anyway.
        /// </summary>
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Empties the cache and marks it unloaded so the next getter reloads from the server; no
        /// client message is published.
        /// </summary>
        public void Clear()
        {
            lock (_lock)
            {
                _projects.Clear();
                _folders.Clear();
                IsLoaded = false;
            }
        }

        /// <summary>
        /// Both server calls run on the caller's thread. The token is checked once, before they
        /// start, so a cancellation during the calls does not stop the cache from being replaced.
        /// </summary>
        public void Load(CancellationToken cancelToken)
        {
            // A cancelled load changes nothing and publishes nothing, and IsLoaded keeps its
            // previous value.
            if (cancelToken.IsCancellationRequested) return;

            // Both server calls run before the cache is replaced, so a failing call keeps the old
            // lists.
            var projects = _projectManagementQueryService.GetProjects(new GetProjectsRequest()).ProjectMetadata;
            var folders = _projectManagementQueryService.GetProjectFolders(new GetFoldersRequest()).ProjectFolders;

            lock (_lock)
            {
                _projects.Clear();
                _folders.Clear();
                // The indexer is used rather than Add, so duplicate ids in a response keep the
                // last entry instead of throwing.
                foreach (var dto in projects) _projects[dto.Id] = new ProjectInfoDataModel(dto);
                foreach (var dto in folders) _folders[dto.Id] = new FolderDataModel(dto);
                IsLoaded = true;
            }

            // Published after the lock is released, so handlers run without the cache lock held;
            // it fires after every completed load, including refreshes.
            _clientEventBroker.PublishClientMessage(new ProjectsLoadedClientMessage());
        }

        /// <summary>
        /// The IsLoaded check is not under the lock, so two threads reading before the first load
        /// can both run Load; each then replaces the cache with a full copy from the server. Any
        /// exception from the server calls reaches the caller of the getter.
        /// </summary>
        private void EnsureLoaded()
        {
            if (!IsLoaded) Load(CancellationToken.None);
        }

        /// <summary>
        /// Asked of the server, which knows every project's name (also those this user can't
        /// see).
        /// </summary>
        public bool ProjectNameExists(string projectName)
        {
            // Goes to the server on every call and does not need the cache to be loaded.
            return _projectManagementQueryService.IsProjectNameInUse(new IsProjectNameInUseRequest { ProjectName = projectName }).IsInUse;
        }

        public ProjectInfoDataModel GetProjectForId(Guid id)
        {
            EnsureLoaded();
            lock (_lock)
            {
                // The null-forgiving operator lets null through the non-nullable return type, so
                // an unknown id returns null and callers must check for it.
                return _projects.TryGetValue(id, out var project) ? project : null!;
            }
        }

        public IEnumerable<ProjectInfoDataModel> GetProjects()
        {
            EnsureLoaded();
            lock (_lock)
            {
                // The values are copied into an array under the lock, so callers can enumerate the
                // result while handlers add or remove entries.
                return _projects.Values.ToArray();
            }
        }

        public FolderDataModel GetFolderForId(Guid id)
        {
            EnsureLoaded();
            lock (_lock)
            {
                return _folders.TryGetValue(id, out var folder) ? folder : null!;
            }
        }

        /// <summary>
        /// Both flags default to false, which filters out the root folder and the show-all-projects
        /// folder. For example, GetFolders(true) keeps the root but still drops the show-all
        /// folder.
        /// </summary>
        public IEnumerable<FolderDataModel> GetFolders(bool includeRoot = false, bool includeShowAllFolders = false)
        {
            EnsureLoaded();
            lock (_lock)
            {
                return _folders.Values
                    .Where(f => (includeRoot || !f.IsRoot) && (includeShowAllFolders || !f.IsShowAllProjects))
                    .ToArray();
            }
        }

        public bool CheckProjectExistsOnCurrentServer(Guid projectId)
        {
            // Asks the service for the current server directly, without the cache, so it also
            // finds projects added since the last load.
            return _projectDetectiveQueryService.Exists(new ProjectDetectiveExistsRequest { ProjectId = projectId }).Exists;
        }

        public bool CheckProjectExistsOnServerWithUri(string serverUri, Guid projectId)
        {
            // Goes through the detective with an explicit server uri, so a project can be checked
            // on a server other than the one the query services use.
            return _projectDetective.Exists(serverUri, new ProjectDetectiveExistsRequest { ProjectId = projectId }).Exists;
        }

        #region Messages

        public void Handle(ProjectCreatedMessage message)
        {
            // Before the first load the message is ignored. After it, an entry with the same id is
            // replaced rather than causing an exception.
            if (!IsLoaded || message.ProjectProperties == null) return;

            lock (_lock)
            {
                _projects[message.ProjectProperties.Id] = new ProjectInfoDataModel(message.ProjectProperties);
            }

            _clientEventBroker.PublishClientMessage(new ProjectCreatedClientMessage(message.ProjectProperties.Id));
        }

        public void Handle(ProjectDetailsChangedMessage message)
        {
            if (!IsLoaded || message.ProjectProperties == null) return;

            var dto = message.ProjectProperties;
            lock (_lock)
            {
                // A known project is updated in place. An unknown id is added as a new entry, so a
                // details change can also introduce a project.
                if (_projects.TryGetValue(dto.Id, out var project))
                {
                    project.UpdateDetails(dto);
                }
                else
                {
                    _projects[dto.Id] = new ProjectInfoDataModel(dto);
                }
            }

            _clientEventBroker.PublishClientMessage(new ProjectUpdatedClientMessage(dto.Id));
        }

        public void Handle(ProjectDeletedMessage message)
        {
            if (!IsLoaded || message.RemovedProjectIds == null) return;

            lock (_lock)
            {
                // Remove ignores ids that are not cached, but the full id list from the message is
                // still republished.
                message.RemovedProjectIds.ForEach(id => _projects.Remove(id));
            }

            _clientEventBroker.PublishClientMessage(new ProjectDeletedClientMessage(message.RemovedProjectIds));
        }

        public void Handle(ProjectIsArchivedChangedMessage message)
        {
            if (!IsLoaded) return;

            var changed = new HashSet<Guid>();
            lock (_lock)
            {
                foreach (var pair in message.IsArchivedByProjectId)
                {
                    // Only projects whose flag actually differs are changed and announced. For
                    // example, two entries where one already matches yield one id, and if none
                    // differ nothing is published.
                    if (_projects.TryGetValue(pair.Key, out var project) && project.IsArchived != pair.Value)
                    {
                        project.IsArchived = pair.Value;
                        changed.Add(pair.Key);
                    }
                }
            }

            if (changed.Count > 0)
            {
                _clientEventBroker.PublishClientMessage(new ProjectsArchiveStatusChangedClientMessage { IdsThatChanged = changed });
            }
        }

        public void Handle(ProjectProtectionChangeMessage message)
        {
            if (!IsLoaded) return;

            lock (_lock)
            {
                // Returning inside the lock releases it and skips the client message for projects
                // that are not cached.
                if (!_projects.TryGetValue(message.ProjectId, out var project)) return;

                project.IsProtected = message.IsProtected;
                project.AllowReadOnlyAccess = message.AllowReadOnlyAccess;
            }

            _clientEventBroker.PublishClientMessage(new ProjectUpdatedClientMessage(message.ProjectId));
        }

        public void Handle(ProjectTotalChangedMessage message)
        {
            if (!IsLoaded) return;

            lock (_lock)
            {
                // Totals for projects that are not cached are dropped without a client message.
                if (!_projects.TryGetValue(message.ProjectId, out var project)) return;

                project.ProjectTotal = message.ProjectTotal;
            }

            _clientEventBroker.PublishClientMessage(new ProjectUpdatedClientMessage(message.ProjectId));
        }

        public void Handle(ProjectFoldersCreatedMessage message)
        {
            if (!IsLoaded || message.CreatedFolders == null) return;

            lock (_lock)
            {
                // A created folder overwrites any cached folder with the same id; the published
                // ids follow the message order.
                message.CreatedFolders.ForEach(dto => _folders[dto.Id] = new FolderDataModel(dto));
            }

            _clientEventBroker.PublishClientMessage(new ProjectFoldersCreatedClientMessage(message.CreatedFolders.Select(f => f.Id).ToArray()));
        }

        public void Handle(ProjectFoldersUpdatedMessage message)
        {
            if (!IsLoaded || message.UpdatedFolders == null) return;

            lock (_lock)
            {
                foreach (var dto in message.UpdatedFolders)
                {
                    // Unknown folders are added, so this message can also create folders; every id
                    // in the message is republished, including added ones.
                    if (_folders.TryGetValue(dto.Id, out var folder))
                    {
                        folder.UpdateWithDto(dto);
                    }
                    else
                    {
                        _folders[dto.Id] = new FolderDataModel(dto);
                    }
                }
            }

            _clientEventBroker.PublishClientMessage(new ProjectFoldersUpdatedClientMessage(message.UpdatedFolders.Select(f => f.Id).ToArray()));
        }

        public void Handle(ProjectFoldersDeletedMessage message)
        {
            if (!IsLoaded || message.DeletedProjectFolderIds == null) return;

            lock (_lock)
            {
                // Ids that are not cached are ignored by Remove but are still announced.
                message.DeletedProjectFolderIds.ForEach(id => _folders.Remove(id));
            }

            _clientEventBroker.PublishClientMessage(new ProjectFoldersDeletedClientMessage(message.DeletedProjectFolderIds.ToArray()));
        }

        /// <summary>
        /// A screen found its list stale (e.g. a project gone): reload from the server, and the
        /// screens that list the available projects (open, new) rebuild their lists.
        /// </summary>
        public void Handle(RefreshProjectsListClientMessage message)
        {
            // Unlike the server message handlers, this runs even before the first load. Load
            // publishes ProjectsLoadedClientMessage first, so subscribers see it before the
            // available-projects message.
            Load(CancellationToken.None);
            _clientEventBroker.PublishClientMessage(new AvailableProjectsUpdatedClientMessage());
        }

        #endregion Messages
    }
}
