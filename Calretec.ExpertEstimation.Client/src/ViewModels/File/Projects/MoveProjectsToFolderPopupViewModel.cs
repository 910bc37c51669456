/*
 * Prepares and sends a move of several projects into one folder. The constructor deduplicates the
 * projects by id, builds path-labelled folder view models for every folder the provider returns,
 * and offers those where the user may create projects. It also makes one numbered grid row per
 * project and marks rows the user has no move privilege for. Choosing a destination reflags each
 * row by whether it is already there; ItemsToMove combines both flags and feeds CanOK and OK,
 * which sends the project ids with their lock ids in one request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectList;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    /// <summary>
    /// Moves the selected projects into one folder. The grid lists each project with its current
    /// folder; a project the user may not move shows its reason and stays where it is, and a
    /// project already in the chosen folder is hidden (HasMoveAccess false). Offered folders are
    /// those the user may create projects in.
    /// </summary>
    public class MoveProjectsToFolderPopupViewModel : PopupViewModel
    {
        public delegate MoveProjectsToFolderPopupViewModel Factory(ProjectInfoDataModel[] projects);

        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly Dictionary<Guid, ProjectInfoDataModel> _projects;
        private Guid? _destinationFolderId;

        public MoveProjectsToFolderPopupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProjectsProvider projectsProvider, IProjectManagementCommandService projectManagementCommandService, ProjectInfoDataModel[] projects)
            : base(clientEventBroker, securityProvider)
        {
            _projectManagementCommandService = projectManagementCommandService;
            // Grouping by id keeps the first entry for each project, so a project passed twice
            // gets one row and one entry in the request. A null array gives no rows and leaves
            // CanOK false.
            _projects = (projects ?? new ProjectInfoDataModel[0]).GroupBy(p => p.Id).ToDictionary(g => g.Key, g => g.First());
            DisplayName = "Move Projects to Folder";

            // Paths are computed over all folders, not only the offered ones. A row's current
            // folder and a destination therefore show the full path, even through folders the user
            // may not create projects in.
            var folders = projectsProvider.GetFolders(true, false).Select(f => new FolderViewModel(f)).ToArray();
            var foldersById = folders.ToDictionary(f => f.Id);
            foreach (var folder in folders)
            {
                folder.UpdatePath(foldersById);
            }

            DestinationFolders = new BindableCollection<FolderViewModel>(folders
                .Where(f => SecurityProvider.HasAccessAtNode<CanCreateProjectWithinFolderPrivilege>(f.Id, false))
                .OrderBy(f => f.Path, StringComparer.CurrentCultureIgnoreCase));

            // Rows are numbered 1, 2, 3 and so on in the order the dictionary yields them. The
            // counter is captured by the lambda and advances as the collection's construction
            // enumerates the Select.
            var lineNumber = 1;
            Items = new BindableCollection<ProjectMoveItemViewModel>(_projects.Values.Select(project =>
            {
                // A project whose folder id is not among the provider's folders shows an empty
                // current folder.
                var item = new ProjectMoveItemViewModel(project, foldersById.TryGetValue(project.FolderId, out var current) ? current.Path : string.Empty)
                {
                    LineNumber = lineNumber++
                };
                // The privilege is checked once, here. The row keeps HasInitialError for the
                // dialog's life, and ItemsToMove leaves it out whatever destination is chosen.
                if (!SecurityProvider.HasAccessAtNode<CanMoveProjectPrivilege>(project.Id, false))
                {
                    item.HasInitialError = true;
                    item.InitialErrorReason = "You do not have permission to move this project.";
                }

                return item;
            }));

            IsReady = true;
        }

        public BindableCollection<FolderViewModel> DestinationFolders { get; }

        public BindableCollection<ProjectMoveItemViewModel> Items { get; }

        public Guid? DestinationFolderId
        {
            get => _destinationFolderId;
            set
            {
                if (_destinationFolderId == value) return;
                _destinationFolderId = value;
                // Example: with rows in folders F1 and F2, choosing F1 sets HasMoveAccess false on
                // the F1 row and true on the F2 row. Clearing the choice sets every row true
                // again.
                foreach (var item in Items)
                {
                    item.HasMoveAccess = !value.HasValue || item.FolderId != value.Value;
                }

                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanOK));
            }
        }

        /// <summary>
        /// The projects that go: those the user may move and that are not already in the folder.
        /// </summary>
        public IEnumerable<ProjectMoveItemViewModel> ItemsToMove => Items.Where(i => !i.HasInitialError && i.HasMoveAccess);

        /// <summary>
        /// Enabled only when the chosen id is one of the offered folders and at least one row would
        /// actually move.
        /// </summary>
        public bool CanOK => DestinationFolderId.HasValue && DestinationFolders.Any(f => f.Id == DestinationFolderId.Value) && ItemsToMove.Any();

        public IEnumerable<IResult> OK()
        {
            // Builds a single request that carries every project to move.
            var request = new UpdateProjectsUseOfFolderRequest { FolderId = DestinationFolderId.Value };
            foreach (var item in ItemsToMove)
            {
                request.ProjectIds.Add(item.Id);
                var lockId = _projects[item.Id].LockId;
                // A project with an empty lock id is sent with a null lock, the others with their
                // lock id. The lock is read from the data model passed in, looked up by the row's
                // id.
                request.ProjectLockIds[item.Id] = lockId == Guid.Empty ? (Guid?)null : lockId;
            }

            var response = _projectManagementCommandService.UpdateProjectsUseOfFolder(request);
            // Errors come back as a list and are shown in one alert, one per line.
            if (!response.Success)
            {
                Alert.OfError("Move Projects", string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
                yield return Stop.Now();
            }

            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }

        public IEnumerable<IResult> Cancel()
        {
            yield return Close.Screen(this);
        }
    }
}
