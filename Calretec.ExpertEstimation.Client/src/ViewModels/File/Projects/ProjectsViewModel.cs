/*
 * Drives the backstage project list. It keeps a row view model for every project the provider
 * knows in a dictionary, rebuilds the folder collection and the visible rows through RefreshLists,
 * and narrows the rows by selected folder and search text in FilterProjects. The provider and
 * security message handlers call RefreshLists or refresh single rows, so the lists follow server
 * changes. Project commands act on the focused project or the grid selection, and folder commands
 * act on the selected folder. Changes sent to the command service are not applied to the lists
 * here; the lists catch up through the handled messages. The export, including the export before a
 * delete, goes through RunProjectOperation and the injected strategies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Docking;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectList;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using DevExpress.Mvvm;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    /// <summary>
    /// Backstage screen for opening projects: the server's project folders as a tree and the
    /// projects of the selected folder (all projects under the show-all folder) as a grid, kept
    /// current from the projects provider's messages. It opens, copies, moves, exports and deletes
    /// projects and creates, renames, moves and deletes folders; exports go through the registered project
    /// operation strategies.
    /// </summary>
    [RibbonActivateView(null, "Open", 5, "O", "Open an Expert Estimation project.",
        RequiresProject = false, Modal = false,
        ShowInMenu = true)]
    [ViewId(ViewIdReference.ProjectsViewModelViewId)]
    public sealed class ProjectsViewModel : BackstageMenuViewModel,
        IHandle<ProjectsLoadedClientMessage>,
        IHandle<ProjectCreatedClientMessage>,
        IHandle<ProjectUpdatedClientMessage>,
        IHandle<ProjectDeletedClientMessage>,
        IHandle<ProjectsArchiveStatusChangedClientMessage>,
        IHandle<ProjectFoldersCreatedClientMessage>,
        IHandle<ProjectFoldersUpdatedClientMessage>,
        IHandle<ProjectFoldersDeletedClientMessage>,
        IHandle<SecurityUpdatedClientMessage>,
        IHandle<AvailableProjectsUpdatedClientMessage>
    {
        /// <summary>
        /// Base name used by CreateFolder; a clash with a sibling gets a number appended.
        /// </summary>
        private const string NewFolderName = "New Folder";

        private readonly IProjectsProvider _projectsProvider;
        private readonly ProjectInfoViewModel.Factory _projectFactory;
        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IProjectAccessCheck _accessCheck;
        private readonly IConnectedServerDetails _connectedServerDetails;
        private readonly ICurrentUser _currentUser;
        private readonly IEnumerable<IProjectOperationStrategy> _projectOperationStrategies;
        private readonly DeleteProjectsViewModel.Factory _deleteProjectsFactory;
        private readonly MoveProjectsToFolderPopupViewModel.Factory _moveProjectsFactory;
        private readonly MoveFolderToFolderPopupViewModel.Factory _moveFolderFactory;
        private readonly ITabManager _tabManager;
        /// <summary>
        /// Serialises RefreshLists, which the message handlers call. FilterProjects, when called
        /// from the property setters, does not take the lock.
        /// </summary>
        private readonly object _refreshLock = new object();
        /// <summary>
        /// Row view models by project id. They are kept across refreshes, so a project whose data
        /// model object is unchanged keeps its row.
        /// </summary>
        private readonly Dictionary<Guid, ProjectInfoViewModel> _allProjects = new Dictionary<Guid, ProjectInfoViewModel>();
        /// <summary>
        /// Set through the property when the user selects a folder, or directly by RefreshLists,
        /// which then raises the notification itself.
        /// </summary>
        private FolderDataModel _selectedFolder;
        private ProjectInfoViewModel _focusedProject;
        private string _folderName;
        private string _projectSearchText;

        public ProjectsViewModel(IClientEventBroker clientEventBroker, IUserSettingsProvider userSettingsProvider,
            ISecurityProvider securityProvider, AlertsViewModel alertsViewModel,
            IProjectsProvider projectsProvider,
            ProjectInfoViewModel.Factory projectFactory,
            IProjectManagementCommandService projectManagementCommandService,
            IModalDialogProvider modalDialogProvider,
            IProjectAccessCheck accessCheck,
            IConnectedServerDetails connectedServerDetails,
            ICurrentUser currentUser,
            IEnumerable<IProjectOperationStrategy> projectOperationStrategies,
            DeleteProjectsViewModel.Factory deleteProjectsFactory,
            MoveProjectsToFolderPopupViewModel.Factory moveProjectsFactory,
            MoveFolderToFolderPopupViewModel.Factory moveFolderFactory,
            ITabManager tabManager = null)
            : base(clientEventBroker, alertsViewModel, userSettingsProvider, securityProvider)
        {
            _projectsProvider = projectsProvider;
            _projectFactory = projectFactory;
            _projectManagementCommandService = projectManagementCommandService;
            _modalDialogProvider = modalDialogProvider;
            _accessCheck = accessCheck;
            _connectedServerDetails = connectedServerDetails;
            _currentUser = currentUser;
            _projectOperationStrategies = projectOperationStrategies;
            _deleteProjectsFactory = deleteProjectsFactory;
            _moveProjectsFactory = moveProjectsFactory;
            _moveFolderFactory = moveFolderFactory;
            _tabManager = tabManager;

            DisplayName = "Open Project";
            // The command's parameter is the operation type. CanRunProjectOperation decides
            // whether it is enabled from the current selection and the registered strategies, and
            // the bool result of the run is discarded.
            ProjectOperationCommand = new DelegateCommand<ProjectOperationType>(type => RunProjectOperation(type), CanRunProjectOperation);
        }

        public string Header => $"Projects On {_connectedServerDetails.HostName}";

        /// <summary>
        /// Every folder, the root and the show-all folder included (the tree links them by
        /// ParentId).
        /// </summary>
        public BindableCollection<FolderDataModel> Folders { get; } = new BindableCollection<FolderDataModel>();

        /// <summary>
        /// The projects of the selected folder.
        /// </summary>
        public BindableCollection<ProjectInfoViewModel> ProjectItems { get; } = new BindableCollection<ProjectInfoViewModel>();

        public FolderDataModel SelectedFolder
        {
            get => _selectedFolder;
            set
            {
                // A new selection refilters the grid and resets the folder commands and the rename
                // box.
                if (Equals(_selectedFolder, value)) return;
                _selectedFolder = value;
                NotifyOfPropertyChange();
                FilterProjects();
                NotifyFolderActions();
            }
        }

        /// <summary>
        /// The search box's text: only projects whose name contains it are listed.
        /// </summary>
        public string ProjectSearchText
        {
            get => _projectSearchText;
            // Every assignment refilters, even when the text is unchanged, and no change
            // notification is raised for the search text itself.
            set { _projectSearchText = value; FilterProjects(); }
        }

        public ProjectInfoViewModel FocusedProject
        {
            get => _focusedProject;
            set
            {
                // A change of focus re-announces the enabled state of every project command.
                if (Equals(_focusedProject, value)) return;
                _focusedProject = value;
                NotifyOfPropertyChange();
                NotifyProjectActions();
            }
        }

        /// <summary>
        /// The rows selected in the grid; the focused project when the view offers no selection.
        /// </summary>
        public ProjectInfoViewModel[] SelectedProjects
        {
            get
            {
                // Read from the view's grid on each call, so it reflects the selection at that
                // moment. With no view, no grid or nothing selected, it falls back to the focused
                // project, or to an empty array when nothing is focused.
                var selected = (GetView() as IHaveAGrid)?.Grid?.SelectedItems?.OfType<ProjectInfoViewModel>().ToArray();
                if (selected != null && selected.Length > 0)
                {
                    return selected;
                }

                return FocusedProject == null ? new ProjectInfoViewModel[0] : new[] { FocusedProject };
            }
        }

        /// <summary>
        /// Runs the project operation given as parameter (the export menu's items).
        /// </summary>
        public ICommand ProjectOperationCommand { get; }

        /// <summary>
        /// Both lists are filled before the view is marked ready.
        /// </summary>
        public override void PopulateData()
        {
            RefreshLists();
            IsReady = true;
        }

        #region Projects

        public void RefreshProjects()
        {
            // Only requests a reload; the lists change later through the handled messages, not
            // here.
            ClientEventBroker.PublishClientMessage(new RefreshProjectsListClientMessage());
        }

        /// <summary>
        /// A project marked unavailable, as DeleteProject does while its request runs, can't be
        /// opened.
        /// </summary>
        public bool CanOpenProject => FocusedProject != null && FocusedProject.IsAvailable
                                     && SecurityProvider.HasAccessAtNode<OpenProjectPrivilege>(FocusedProject.Id, false);

        /// <summary>
        /// Opens the focused project after checking it still exists and the user may access it;
        /// the screen closes once the project opens.
        /// </summary>
        public IEnumerable<IResult> OpenProject()
        {
            // The focused project is captured first, so a change of focus during the later steps
            // doesn't switch the project being opened.
            var project = FocusedProject;
            if (project == null)
            {
                yield return Stop.Now();
            }

            // Existence is checked on the server first. A missing project gets a message box and a
            // reload request.
            if (!_projectsProvider.CheckProjectExistsOnCurrentServer(project.Id))
            {
                _modalDialogProvider.ShowMessageBox("The selected project no longer exists.", "Open Project");
                RefreshProjects();
                yield return Stop.Now();
            }

            // The open result is yielded to the coroutine runner and inspected afterwards. Only a
            // result that is not a Stop closes this screen together with its tab.
            var openResult = Workspace.OpenProjectWorkspace(_connectedServerDetails.HostWithTransport, project.Id, false, _accessCheck);
            yield return openResult;

            if (!(openResult is Stop))
            {
                CloseWithItsTab(_tabManager);
            }
        }

        public bool CanCopyProject => FocusedProject != null && FocusedProject.IsAvailable && SelectedFolderIdForCopy.HasValue;

        /// <summary>
        /// The copy goes into the project's own folder when the user may create projects there,
        /// otherwise into none (no copy is offered).
        /// </summary>
        private Guid? SelectedFolderIdForCopy => FocusedProject != null
                                                 && SecurityProvider.HasAccessAtNode<CanCreateProjectWithinFolderPrivilege>(FocusedProject.FolderId, false)
            ? FocusedProject.FolderId
            : (Guid?)null;

        /// <summary>
        /// Creates a copy of the focused project named "Copy of ..." (numbered when that name is
        /// taken) in the project's folder.
        /// </summary>
        public IEnumerable<IResult> CopyProject()
        {
            var project = FocusedProject;
            var folderId = SelectedFolderIdForCopy;
            if (project == null || !folderId.HasValue)
            {
                yield return Stop.Now();
            }

            // Example: for project "Alpha", when "Copy of Alpha" and "Copy of Alpha (2)" exist,
            // the loop ends on "Copy of Alpha (3)".
            var name = "Copy of " + project.Name;
            for (var number = 2; _projectsProvider.ProjectNameExists(name); number++)
            {
                name = $"Copy of {project.Name} ({number})";
            }

            CreateProjectAsACopyResponse response = null;
            // The copy request runs in an AsyncTask under a busy message. response is assigned
            // inside the task and stays null if the task doesn't assign it, which the check below
            // reports as a failure.
            yield return AsyncTask.For(() =>
            {
                response = _projectManagementCommandService.CreateProjectAsACopy(new CreateProjectAsACopyRequest
                {
                    UserId = _currentUser.UserId,
                    ProjectDto = new CreateProjectDto
                    {
                        BasedOn = project.Id,
                        ProjectName = name,
                        ProjectDescription = project.Description,
                        ProjectTenderNumber = project.TenderNumber,
                        ProjectType = project.ProjectType,
                        ProjectNameForReporting = project.ProjectNameForReporting,
                        FolderId = folderId.Value
                    }
                });
            }, false).WithBusyMessage("Copying project. Please wait...");

            if (response == null || !response.Success)
            {
                Alert.OfError("Copy Project", response == null
                    ? "The project could not be copied."
                    : string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
                yield return Stop.Now();
            }

            Alert.OfSuccess("Copy Project", $"The project was copied to {name}.");
        }

        /// <summary>
        /// Enabled by any available row in the selection. The per-project move privilege is checked
        /// by the dialog, which shows refused rows with a reason.
        /// </summary>
        public bool CanMoveProjectsToFolder => SelectedProjects.Any(p => p.IsAvailable);

        public void MoveProjectsToFolder()
        {
            // Unavailable projects are left out before the dialog sees them, and the dialog's
            // outcome is not read here.
            var projects = SelectedProjects.Where(p => p.IsAvailable).Select(p => p.DataModel).ToArray();
            if (projects.Length == 0)
            {
                return;
            }

            _modalDialogProvider.ShowModal(_moveProjectsFactory(projects));
        }

        public bool CanDeleteProject => SelectedProjects.Any(p => p.IsAvailable && SecurityProvider.HasAccessAtNode<CanDeleteProjectsPrivilege>(p.Id, false));

        /// <summary>
        /// Asks for confirmation (and whether to export first), exports when asked (a failed or
        /// cancelled export deletes nothing), then deletes the projects the user may delete and
        /// reports those the server refused.
        /// </summary>
        public void DeleteProject()
        {
            // Uses the same filter as CanDeleteProject, so only available projects the user may
            // delete reach the confirmation and the request.
            var projects = SelectedProjects
                .Where(p => p.IsAvailable && SecurityProvider.HasAccessAtNode<CanDeleteProjectsPrivilege>(p.Id, false))
                .ToArray();
            if (projects.Length == 0)
            {
                return;
            }

            var confirm = _deleteProjectsFactory(projects);
            // A false dialog result or a close without success ends the delete with nothing
            // changed.
            if (_modalDialogProvider.ShowModal(confirm) == false || !confirm.CompletedSuccessfully)
            {
                return;
            }

            // The export runs on exactly the projects to be deleted. False from it, whether from a
            // failure, a refusal or a cancel, stops the delete.
            if (confirm.ExportBeforeDelete && !RunProjectOperation(ProjectOperationType.Export, projects))
            {
                return;
            }

            // Before the server call, each project is marked unavailable, which disables open,
            // copy, move and delete for it, and a deleting message is published for it.
            foreach (var project in projects)
            {
                project.IsAvailable = false;
                ClientEventBroker.PublishClientMessage(new ProjectDeletingClientMessage(project.Id));
            }

            var request = new DeleteProjectsRequest();
            request.ProjectIds.AddRange(projects.Select(p => p.Id));
            DeleteProjectsResponse response;
            try
            {
                response = _projectManagementCommandService.DeleteProjects(request);
            }
            finally
            {
                // The finally restores availability whether the delete call returns or throws.
                foreach (var project in projects) project.IsAvailable = true;
            }

            // A project fails when the response has no result for it or its result is
            // unsuccessful. Its line gives that result's message, or the response's general error
            // messages when there is no per-project result. Example: of two projects, one with a
            // successful result and one with none, only the second gets a line.
            var failures = projects
                .Where(p => !response.DeletionResults.TryGetValue(p.Id, out var result) || !result.Success)
                .Select(p => p.Name + " : " + (response.DeletionResults.TryGetValue(p.Id, out var result) ? result.Message : string.Join(" ", response.ErrorMessages.Select(m => m.ErrorMessage))))
                .ToArray();
            if (failures.Any())
            {
                Alert.OfError("Delete Projects", "The following projects could not be deleted:\n" + string.Join("\n", failures));
            }
        }

        private bool CanRunProjectOperation(ProjectOperationType type)
        {
            var selected = SelectedProjects;
            // Enabled only when some strategy for the type accepts a selection of this size.
            return selected.Length > 0 && _projectOperationStrategies.Any(s => s.OperationType == type && SelectionFits(s, selected.Length));
        }

        private bool RunProjectOperation(ProjectOperationType type)
        {
            return RunProjectOperation(type, SelectedProjects);
        }

        /// <summary>
        /// Runs the strategies registered for the operation over the projects (the first one is
        /// the focused project); true when every one that fits the selection succeeded.
        /// </summary>
        private bool RunProjectOperation(ProjectOperationType type, ProjectInfoViewModel[] projects)
        {
            var strategies = _projectOperationStrategies.Where(s => s.OperationType == type && SelectionFits(s, projects.Length)).ToArray();
            if (projects.Length == 0 || strategies.Length == 0)
            {
                return false;
            }

            // The context's focused project is the grid's focused one when it is among the
            // projects, otherwise the first project. Export permission needs any one project,
            // delete permission needs all of them, and the copy flag comes from CanCopyProject.
            var context = new ProjectOperationContext(type,
                projects.Contains(FocusedProject) ? FocusedProject : projects[0],
                projects,
                projects.Any(p => SecurityProvider.HasAccessAtNode<CanExportProjectsPrivilege>(p.Id, false)),
                false,
                projects.All(p => SecurityProvider.HasAccessAtNode<CanDeleteProjectsPrivilege>(p.Id, false)),
                CanCopyProject,
                strategies);

            // All stops at the first strategy that returns false, so later strategies do not run.
            return strategies.All(strategy => strategy.Execute(context));
        }

        private static bool SelectionFits(IProjectOperationStrategy strategy, int count)
        {
            // Example: a count of 1 needs the Single flag and a count of 3 needs Multiple; a
            // strategy declaring both flags accepts either.
            return strategy.ProjectSelectionType.HasFlag(count > 1 ? ProjectSelectionType.Multiple : ProjectSelectionType.Single);
        }

        #endregion

        #region Folders

        /// <summary>
        /// Root and show-all are fixed tree nodes, so rename, delete and move are refused for them.
        /// </summary>
        private bool SelectedFolderIsOrdinary => SelectedFolder != null && !SelectedFolder.IsRoot && !SelectedFolder.IsShowAllProjects;

        /// <summary>
        /// Creating a folder under the root is allowed, but not under the show-all folder.
        /// </summary>
        public bool CanCreateFolder => SelectedFolder != null && !SelectedFolder.IsShowAllProjects
                                       && SecurityProvider.HasAccessAtNode<CanCreateProjectFoldersPrivilege>(SelectedFolder.Id, false);

        /// <summary>
        /// Creates a folder named "New Folder" (numbered when a sibling has that name) under the
        /// selected folder.
        /// </summary>
        public void CreateFolder()
        {
            // Expects CanCreateFolder to hold; the selected folder is read without a null check.
            var parent = SelectedFolder;
            // Siblings are compared ignoring case, so an existing "new folder" makes the name "New
            // Folder (2)".
            var siblings = new HashSet<string>(Folders.Where(f => f.ParentId == parent.Id).Select(f => f.Name), StringComparer.CurrentCultureIgnoreCase);
            var name = NewFolderName;
            for (var number = 2; siblings.Contains(name); number++)
            {
                name = $"{NewFolderName} ({number})";
            }

            var response = _projectManagementCommandService.CreateNewFolder(new CreateNewFolderRequest { ParentFolder = parent.Id, FolderName = name });
            if (!response.Success)
            {
                Alert.OfError("Create Folder", string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
            }
        }

        public bool CanDeleteFolder => SelectedFolderIsOrdinary
                                       && SecurityProvider.HasAccessAtNode<CanDeleteProjectFoldersPrivilege>(SelectedFolder.Id, false);

        public void DeleteFolder()
        {
            var folder = SelectedFolder;
            // Nothing is sent unless the user answers Yes.
            if (_modalDialogProvider.ShowMessageBox($"Delete the folder {folder.Name}?", "Delete Folder", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            var response = _projectManagementCommandService.DeleteFolder(new DeleteFolderRequest { FolderId = folder.Id });
            if (!response.Success)
            {
                Alert.OfError("Delete Folder", string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
            }
        }

        /// <summary>
        /// The name the selected folder is renamed to.
        /// </summary>
        public string FolderName
        {
            get => _folderName;
            set
            {
                // Ordinal comparison, so a change of case alone counts as a change.
                if (string.Equals(_folderName, value, StringComparison.Ordinal)) return;
                _folderName = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanRenameFolder));
            }
        }

        /// <summary>
        /// Whitespace-only names are refused. The comparison with the current name is ordinal and
        /// uses the text as typed, while RenameFolder sends it trimmed.
        /// </summary>
        public bool CanRenameFolder => SelectedFolderIsOrdinary && !string.IsNullOrWhiteSpace(FolderName) && FolderName != SelectedFolder.Name;

        /// <summary>
        /// The folders' messages bring the new name back to the tree.
        /// </summary>
        public void RenameFolder()
        {
            var response = _projectManagementCommandService.UpdateFolderName(new UpdateFolderNameRequest { FolderId = SelectedFolder.Id, Name = FolderName.Trim() });
            if (!response.Success)
            {
                Alert.OfError("Rename Folder", string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
            }
        }

        public bool CanMoveFolderToFolder => SelectedFolderIsOrdinary
                                             && SecurityProvider.HasAccessAtNode<CanMoveFolderPrivilege>(SelectedFolder.Id, false);

        public void MoveFolderToFolder()
        {
            // The dialog's outcome is not read here; the tree changes only when a folder message
            // arrives.
            _modalDialogProvider.ShowModal(_moveFolderFactory(SelectedFolder.Id));
        }

        public void ExpandAllFolders()
        {
            (GetView() as IHaveATreeList)?.ExpandRootNode(true);
        }

        public void CollapseAllFolders()
        {
            (GetView() as IHaveATreeList)?.CollapseRootNode(true);
        }

        #endregion

        #region Lists

        /// <summary>
        /// Reads folders and projects from the provider again; the selected folder and focused
        /// project are kept (by id) while they are still listed.
        /// </summary>
        private void RefreshLists()
        {
            lock (_refreshLock)
            {
                // The selected folder's id is taken before the collections are replaced, so the
                // selection can be found again among the new folder objects.
                var selectedFolderId = SelectedFolder?.Id;
                var folders = _projectsProvider.GetFolders(true, true).ToArray();
                Folders.Clear();
                Folders.AddRange(folders);

                var projects = _projectsProvider.GetProjects().ToArray();
                // Projects the provider no longer returns lose their rows. ToArray copies the
                // keys, so the dictionary can be changed inside the loop.
                foreach (var removed in _allProjects.Keys.Except(projects.Select(p => p.Id)).ToArray())
                {
                    _allProjects.Remove(removed);
                }

                foreach (var project in projects)
                {
                    // A row is reused only when it wraps the very same data model object. A
                    // different object with the same id gets a new row from the factory.
                    if (_allProjects.TryGetValue(project.Id, out var existing) && ReferenceEquals(existing.DataModel, project))
                    {
                        existing.RefreshItemProperties();
                    }
                    else
                    {
                        _allProjects[project.Id] = _projectFactory(project);
                    }
                }

                // Falls back to the show-all folder, then to the root. The field is set directly,
                // bypassing the setter and its early return, so the notification, FilterProjects
                // and NotifyFolderActions are called explicitly next.
                _selectedFolder = folders.FirstOrDefault(f => f.Id == selectedFolderId)
                                  ?? folders.FirstOrDefault(f => f.IsShowAllProjects)
                                  ?? folders.FirstOrDefault(f => f.IsRoot);
                NotifyOfPropertyChange(nameof(SelectedFolder));
                FilterProjects();
                NotifyFolderActions();
            }
        }

        private void FilterProjects()
        {
            var focusedId = FocusedProject?.Id;
            var folder = SelectedFolder;
            // With no folder the grid is empty. Otherwise a row is shown when it is in the folder
            // (any folder for show-all) and, when there is search text, when its name contains
            // that text ignoring case. A row without a name never matches a search.
            var shown = folder == null
                ? new ProjectInfoViewModel[0]
                : _allProjects.Values
                    .Where(p => folder.IsShowAllProjects || p.FolderId == folder.Id)
                    .Where(p => string.IsNullOrEmpty(ProjectSearchText) || p.Name?.IndexOf(ProjectSearchText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    .OrderBy(p => p.Name, StringComparer.CurrentCultureIgnoreCase)
                    .ToArray();

            ProjectItems.Clear();
            ProjectItems.AddRange(shown);
            // The focused project is kept when it is still shown; otherwise the first row takes
            // focus, or none when the grid is empty. Setting it through the property raises its
            // notifications.
            FocusedProject = shown.FirstOrDefault(p => p.Id == focusedId) ?? shown.FirstOrDefault();
            NotifyProjectActions();
        }

        private void NotifyProjectActions()
        {
            NotifyOfPropertyChange(nameof(CanOpenProject));
            NotifyOfPropertyChange(nameof(CanCopyProject));
            NotifyOfPropertyChange(nameof(CanMoveProjectsToFolder));
            NotifyOfPropertyChange(nameof(CanDeleteProject));
        }

        private void NotifyFolderActions()
        {
            // The rename box is reset to the selected folder's name, which keeps CanRenameFolder
            // false until the user edits it.
            FolderName = SelectedFolder?.Name;
            NotifyOfPropertyChange(nameof(CanRenameFolder));
            NotifyOfPropertyChange(nameof(CanCreateFolder));
            NotifyOfPropertyChange(nameof(CanDeleteFolder));
            NotifyOfPropertyChange(nameof(CanMoveFolderToFolder));
        }

        #endregion

        #region Messages

        public void Handle(ProjectsLoadedClientMessage message) => RefreshLists();

        public void Handle(ProjectCreatedClientMessage message) => RefreshLists();

        /// <summary>
        /// The row reads the changed data model; the project may have moved to another folder.
        /// </summary>
        public void Handle(ProjectUpdatedClientMessage message)
        {
            // A known project refreshes its row and reruns the filter, since its folder or name
            // may have changed. An unknown id triggers a full reload.
            if (_allProjects.TryGetValue(message.UpdatedProjectId, out var project))
            {
                project.RefreshItemProperties();
                FilterProjects();
            }
            else
            {
                RefreshLists();
            }
        }

        public void Handle(ProjectDeletedClientMessage message) => RefreshLists();

        public void Handle(ProjectsArchiveStatusChangedClientMessage message)
        {
            // A null set of ids is treated as empty, and ids without a row are ignored; the filter
            // is not rerun.
            foreach (var id in message.IdsThatChanged ?? new HashSet<Guid>())
            {
                if (_allProjects.TryGetValue(id, out var project))
                {
                    project.RefreshItemProperties();
                }
            }
        }

        public void Handle(ProjectFoldersCreatedClientMessage message) => RefreshLists();

        public void Handle(ProjectFoldersUpdatedClientMessage message) => RefreshLists();

        public void Handle(ProjectFoldersDeletedClientMessage message) => RefreshLists();

        public void Handle(SecurityUpdatedClientMessage message)
        {
            // After a security change the lists are rebuilt and the enabled state of every project
            // command is read again, since these depend on privileges.
            RefreshLists();
            NotifyProjectActions();
        }

        public void Handle(AvailableProjectsUpdatedClientMessage message) => RefreshLists();

        #endregion

        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId)
        {
            // The default layout carries only the view id.
            return new ProjectsViewLayoutModel { ViewId = viewId };
        }
    }
}
