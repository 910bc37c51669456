using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectList;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    /// <summary>
    /// Base of the pages of the new-project screen (blank, based on, import ...): the folder the
    /// project goes in (from the folders the screen lists), the create command and the opening of
    /// the new project, after which the screen is asked to close.
    /// </summary>
    public abstract class CreateProjectViewModel : ViewModel, ICreateProjectFromViewModel
    {
        private readonly IProjectAccessCheck _accessCheck;
        private BindableCollectionEx<FolderViewModel> _folders = new BindableCollectionEx<FolderViewModel>(true);
        private FolderViewModel _selectedFolder;

        protected CreateProjectViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProjectAccessCheck accessCheck)
            : base(clientEventBroker, securityProvider)
        {
            _accessCheck = accessCheck;
        }

        public event EventHandler<EventArgs> RequestClose;

        /// <summary>
        /// The folders the user may create a project in (or that lead to one), shared by all pages.
        /// </summary>
        public BindableCollectionEx<FolderViewModel> Folders
        {
            get => _folders;
            private set
            {
                _folders = value;
                NotifyOfPropertyChange(nameof(Folders));
            }
        }

        public FolderViewModel SelectedFolder
        {
            get => _selectedFolder;
            set
            {
                if (Equals(_selectedFolder, value))
                {
                    return;
                }

                _selectedFolder = value;
                NotifyOfPropertyChange(nameof(SelectedFolder));
                NotifyOfPropertyChange(nameof(CanCreate));
            }
        }

        /// <summary>
        /// The folder the new project goes in; Guid.Empty when none is selected.
        /// </summary>
        protected Guid FolderId => SelectedFolder?.Id ?? Guid.Empty;

        public bool CanCreate => CanCreateProject();

        protected abstract bool CanCreateProject();

        public abstract IEnumerable<IResult> Create();

        public void SetFolders(BindableCollectionEx<FolderViewModel> folders)
        {
            Folders = folders;
            RefreshFolderSelection();
        }

        /// <summary>
        /// Keeps the selected folder when it is still listed (matched by id, as the list is rebuilt
        /// with new items); otherwise the first listed folder is selected.
        /// </summary>
        public void RefreshFolderSelection()
        {
            var selectedId = SelectedFolder?.Id;
            SelectedFolder = Folders.FirstOrDefault(folder => folder.Id == selectedId) ?? Folders.FirstOrDefault();
            NotifyOfPropertyChange(nameof(CanCreate));
        }

        /// <summary>
        /// Whether a folder is selected and the user may create projects in it.
        /// </summary>
        protected bool CanCreateProjectInSelectedFolder()
        {
            return SelectedFolder != null && SecurityProvider.HasAccessAtNode<CanCreateProjectWithinFolderPrivilege>(SelectedFolder.Id, false);
        }

        /// <summary>
        /// Opens the new project on the given server after the access check; when it opens, the
        /// screen asks its host to close. A refused check ends the coroutine (Stop).
        /// </summary>
        protected IEnumerable<IResult> OpenProject(string serverUri, Guid projectId)
        {
            var openResult = Workspace.OpenProjectWorkspace(serverUri, projectId, true, _accessCheck);
            yield return openResult;

            if (!(openResult is Stop))
            {
                RequestClose?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
