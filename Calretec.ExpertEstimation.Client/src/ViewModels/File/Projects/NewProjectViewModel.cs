/*
 * Drives the "New" backstage screen, which offers several ways to create a project: each option in
 * NewProjectViewSelection maps to its own child view model, and SelectedViewModel returns the one
 * for the current ViewSelection. All children share a single folder list. RefreshFolders fills
 * that list from the projects provider, keeping only folders where the user may create a project,
 * or that lead to one where they may. The list is rebuilt on opening and on folder, security and
 * available-project messages. A licence update recomputes the edition scope and the options on
 * offer. When any child asks to close, this view closes along with its tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Docking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectList;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    [RibbonActivateView(null, "New", 10, "N", "Create a new Expert Estimation project.",
        RequiresProject = false, Modal = false,
        ShowInMenu = true)]
    [ViewId("D0D270CA-33D2-4D58-8A3F-1C3128C03039")]
    public sealed class NewProjectViewModel : BackstageMenuViewModel,
        IHandle<ProjectFoldersUpdatedClientMessage>,
        IHandle<SecurityUpdatedClientMessage>,
        IHandle<AvailableProjectsUpdatedClientMessage>
    {
        private readonly IProductEditionProvider _productEditionProvider;
        private readonly FolderViewModel.Factory _folderFactory;
        /// <summary>
        /// The one folder list passed to every child view model, both in the constructor and again
        /// at the end of each RefreshFolders.
        /// </summary>
        private readonly BindableCollectionEx<FolderViewModel> _folders = new BindableCollectionEx<FolderViewModel>(true);
        private readonly IProjectsProvider _projectsProvider;
        /// <summary>
        /// Lock object for RefreshFolders, so refreshes triggered by different messages cannot
        /// interleave the Clear and the rebuild of _folders.
        /// </summary>
        private readonly object _refreshingProjects = new object();
        private readonly Dictionary<NewProjectViewSelection, CreateProjectViewModel> _createViewModelsLookup;
        /// <summary>
        /// Folder id to whether the user may create a project in that folder. Each refresh adds or
        /// overwrites entries and never removes them; CanSeeFolder treats a missing id as false.
        /// </summary>
        private readonly Dictionary<Guid, bool> _folderCreationAvailability = new Dictionary<Guid, bool>();
        /// <summary>
        /// Host name read once at construction; Header uses it.
        /// </summary>
        private readonly string _serverName;
        private readonly ITabManager _tabManager;
        private EnumerationMember[] _newProjectViewSelections;
        private NewProjectViewSelection _viewSelection;

        public NewProjectViewModel(IClientEventBroker clientEventBroker, IUserSettingsProvider userSettingsProvider,
            IProductEditionProvider productEditionProvider,
            CreateProjectFromTypeViewModel createProjectFromTypeViewModel,
            CreateProjectFromProjectViewModel createProjectFromProjectViewModel,
            CreateProjectFromImportViewModel createProjectFromImportViewModel,
            CreateProjectFromXmlImportViewModel createProjectFromXmlImportViewModel,
            CreateEPProjectFromTypeViewModel createEpProjectFromTypeViewModel,
            AlertsViewModel alertsViewModel,
            FolderViewModel.Factory folderFactory,
            ISecurityProvider securityProvider,
            IConnectedServerDetails connectedServerDetails,
            IProjectsProvider projectsProvider,
            ITabManager tabManager = null
        ) : base(clientEventBroker,
            alertsViewModel,
            userSettingsProvider,
            securityProvider
        )
        {
            // Each selection maps to exactly one child view model; SelectedViewModel throws for
            // any selection not in this table.
            _createViewModelsLookup = new Dictionary<NewProjectViewSelection, CreateProjectViewModel>
            {
                {NewProjectViewSelection.CreateExpertEstimationProject, createProjectFromTypeViewModel},
                {NewProjectViewSelection.CreateExpertEstimationBasedOn, createProjectFromProjectViewModel},
                {NewProjectViewSelection.CreateExpertProjectProject, createEpProjectFromTypeViewModel},
                {NewProjectViewSelection.ImportProject, createProjectFromImportViewModel},
                {NewProjectViewSelection.ImportXmlFile, createProjectFromXmlImportViewModel}
            };

            _productEditionProvider = productEditionProvider;
            _folderFactory = folderFactory;
            _projectsProvider = projectsProvider;
            _tabManager = tabManager;

            DisplayName = "Create Project";
            _serverName = connectedServerDetails.HostName;
            // Scope must be set before the next line, because GetMembersAvailableIn filters the
            // selectable options by it.
            Scope = productEditionProvider.GetEdition();
            NewProjectViewSelections = typeof(NewProjectViewSelection).GetMembersAvailableIn(Scope);
            // The default selection is a key in the lookup, so SelectedViewModel resolves as soon
            // as construction ends.
            ViewSelection = NewProjectViewSelection.CreateExpertEstimationProject;

            // Children receive the folder list while it is still empty; PopulateData fills it
            // later.
            _createViewModelsLookup.Values.ForEach(viewModel =>
            {
                viewModel.SetFolders(_folders);
                viewModel.RequestClose += OnChildRequestClose;

            });
        }

        /// <summary>
        /// Static, so every instance shares one value, and whichever constructor or licence update
        /// runs last sets it.
        /// </summary>
        public static Editions Scope { get; private set; }

        /// <summary>
        /// A close request from any child closes this whole view; _tabManager may be null because
        /// it is an optional constructor argument.
        /// </summary>
        void OnChildRequestClose(object? sender, EventArgs eventArgs)
        {
            CloseWithItsTab(_tabManager);
        }

        /// <summary>
        /// Only the folder list is rebuilt here; the security and available-project handlers both
        /// go through this method.
        /// </summary>
        public void RefreshProjectLists()
        {
            RefreshFolders();
        }

        /// <summary>
        /// Opening the screen lists the folders a project can be created in.
        /// </summary>
        public override void PopulateData()
        {
            RefreshFolders();
            // IsReady is set only after the synchronous folder rebuild has returned.
            IsReady = true;
        }

        public EnumerationMember[] NewProjectViewSelections
        {
            get => _newProjectViewSelections;
            set
            {
                // Equals on arrays compares references, so only the same array instance skips the
                // notification.
                if (Equals(_newProjectViewSelections, value))
                {
                    return;
                }

                _newProjectViewSelections = value;

                NotifyOfPropertyChange(nameof(NewProjectViewSelections));
            }
        }

        public override void Handle(LicenceInformationModelUpdatedClientMessage message)
        {
            base.Handle(message);
            // Same order as the constructor: read the edition first, then filter the options by
            // it. ViewSelection is left as it was.
            Scope = _productEditionProvider.GetEdition();
            NewProjectViewSelections = typeof(NewProjectViewSelection).GetMembersAvailableIn(Scope);
        }

        public NewProjectViewSelection ViewSelection
        {
            get => _viewSelection;
            set
            {
                _viewSelection = value;
                // There is no equality check, so every assignment raises both notifications;
                // SelectedViewModel is notified because it is derived from ViewSelection.
                NotifyOfPropertyChange(nameof(SelectedViewModel));
                NotifyOfPropertyChange(nameof(ViewSelection));
            }
        }

        public ICreateProjectFromViewModel SelectedViewModel
        {
            get
            {
                if (_createViewModelsLookup.TryGetValue(ViewSelection, out var viewModel))
                {
                    return viewModel;
                }

                // Reached only when ViewSelection has no entry in _createViewModelsLookup.
                throw new InvalidOperationException();
            }
        }

        public string Header => $"New Projects On {_serverName}";

        /// <summary>
        /// Depth-first walk from the given level. It adds visible folders that are not yet listed
        /// and removes listed ones that are no longer visible. The map is rebuilt for each folder, so
        /// it includes folders added at higher levels and by the walk below an earlier folder (the
        /// root's children also start the walk, as their parent id is the root's, Guid.Empty).
        /// </summary>
        void CreateVisibleFoldersAtLevel(FolderDataModel[] folders,
            Dictionary<Guid, FolderDataModel> allFoldersByFolderIds)
        {
            foreach (var leafDataModel in folders)
            {
                // The map is rebuilt from _folders for each folder. Since a visible child makes
                // its parent visible and the walk runs top-down, a visible folder's parent is
                // already listed when its map is built.
                var map = _folders.ToDictionaryWithCapacity(item => item.Id);
                // Visibility is checked against every folder, not just this level, because it
                // depends on all descendants.
                var visible = CanSeeFolder(leafDataModel.Id, allFoldersByFolderIds.Values);

                FolderViewModel? updated = null;
                map.TryGetValue(leafDataModel.Id, out updated);

                if (visible)
                {
                    if (updated == null)
                    {
                        // A folder that is visible but not yet listed gets a new view model from
                        // the factory.
                        updated = _folderFactory.Invoke(leafDataModel);
                        _folders.Add(updated);
                    }

                    updated.UpdatePath(map);
                }
                else
                {
                    if (updated != null)
                    {
                        _folders.Remove(updated);
                    }
                }

                //get all children of current nodes id ,and go through each recursively, so that we can show the whole tree
                var currentChildren = allFoldersByFolderIds.Values.Where(f => f.ParentId == leafDataModel.Id && !f.IsRoot)
                    .ToArray();

                // Children marked IsRoot are excluded, so root folders are entered only from
                // RefreshFolders.
                CreateVisibleFoldersAtLevel(currentChildren, allFoldersByFolderIds);
            }
        }

        /// <summary>
        /// A folder is visible if the user may create a project in it, or in any folder below it.
        /// Example: root R (no privilege) contains A (no privilege), which contains B (privilege).
        /// B returns true, so A returns true through B, and R returns true through A. Each call
        /// scans the whole folder collection.
        /// </summary>
        bool CanSeeFolder(Guid folderId, Dictionary<Guid, FolderDataModel>.ValueCollection allFolders)
        {
            //get all children of current node and if any of them can be seen, then we can see the parent

            var children = allFolders
                .Where(f => f.ParentId == folderId &&  //current folder is a child of the folder we are checking
                            f.Id !=folderId).ToArray(); //If folder is its own parent, ignore it 

            // Children are searched first; the folder's own cached privilege is checked only if no
            // child is visible.
            if (children.Any(child => CanSeeFolder(child.Id, allFolders)))
            {
                return true;
            }
            //It is possible that call from parent will return a null
            return _folderCreationAvailability.ContainsKey(folderId) &&  _folderCreationAvailability[folderId];
        }

        private void RefreshFolders()
        {
            lock (_refreshingProjects)
            {
                // The list is emptied first, so every refresh builds every folder view model again
                // from scratch.
                _folders.Clear();
                var folders = _projectsProvider.GetFolders(true, false);
                // If the provider returns null or no folders, the list stays empty, but children
                // are still given it below.
                if (!folders.IsNullOrEmpty())
                {
                    // ToDictionary throws if two folders share an Id.
                    var allFoldersByFolderIds = folders.ToDictionary(i => i.Id);
                    // The privilege cache must be filled before the walk, because CanSeeFolder
                    // reads only the cache.
                    UpdateFoldersForCreation(allFoldersByFolderIds.Keys);

                    // Top-level folders are the ones whose ParentId is Guid.Empty.
                    var rootFolders = allFoldersByFolderIds
                        .Where(i => i.Value.ParentId == Guid.Empty)
                        .Select(f => f.Value).ToArray();

                    CreateVisibleFoldersAtLevel(rootFolders, allFoldersByFolderIds);
                }

                // Children get the rebuilt list again after every refresh, including an empty one.
                foreach (var viewModel in _createViewModelsLookup.Values)
                {
                    viewModel.SetFolders(_folders);
                }
            }
        }

        void UpdateFoldersForCreation(IEnumerable<Guid> allFolderIds)
        {
            foreach (var folderId in allFolderIds)
            {
                // One privilege check per folder id on every refresh.
                var value =
                    SecurityProvider.HasAccessAtNode<CanCreateProjectWithinFolderPrivilege>(folderId, false);
                //Is the value in the cache 
                if (!_folderCreationAvailability.ContainsKey(folderId))
                {
                    _folderCreationAvailability.Add(folderId, value);
                }

                else
                {
                    _folderCreationAvailability[folderId] = value;
                }
            }
        }

        public void Handle(ProjectFoldersUpdatedClientMessage message)
        {
            RefreshFolders();
            // Runs after RefreshFolders, so each child refreshes its folder selection against the
            // rebuilt list.
            _createViewModelsLookup.Values.ForEach(vm => vm.RefreshFolderSelection());
        }

        public void Handle(SecurityUpdatedClientMessage message)
        {
            RefreshProjectLists();
        }

        public void Handle(AvailableProjectsUpdatedClientMessage message)
        {
            RefreshProjectLists();
        }


        /// <summary>
        /// No default layout is supplied for this view; callers receive null.
        /// </summary>
        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId)
        {
            return null;
        }
    }
}
