using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectLookUp
{
    /// <summary>
    /// The projects of the server (and their folders) to pick one from; it starts on the project
    /// that is open.
    /// </summary>
    public class ProjectLookUpViewModel : PropertyChangedBase
    {
        private readonly IProjectsProvider _projectsProvider;
        private readonly ICurrentProject _currentProject;
        private ProjectLookUpItemViewModel _selectedItem;

        public ProjectLookUpViewModel(IProjectsProvider projectsProvider, ICurrentProject currentProject)
        {
            _projectsProvider = projectsProvider;
            _currentProject = currentProject;
        }

        public BindableCollection<ProjectLookUpItemViewModel> Items { get; } = new BindableCollection<ProjectLookUpItemViewModel>();

        public ProjectLookUpItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem == value)
                {
                    return;
                }

                _selectedItem = value;
                NotifyOfPropertyChange(() => SelectedItem);
            }
        }

        /// <summary>
        /// Loads the folders and projects and selects the open project (none when no project is
        /// open or it is not listed).
        /// </summary>
        public void ShowCurrentProject()
        {
            var folders = _projectsProvider.GetFolders().ToDictionary(f => f.Id);
            var items = new List<ProjectLookUpItemViewModel>();
            items.AddRange(folders.Values.Select(f => new ProjectLookUpItemViewModel(f, GetFolderPath(f.Id, folders))));
            items.AddRange(_projectsProvider.GetProjects().Select(p =>
                new ProjectLookUpItemViewModel(p, folders.TryGetValue(p.FolderId, out var folder) ? folder : null, GetFolderPath(p.FolderId, folders))));
            Items.Clear();
            Items.AddRange(items);

            var currentProjectId = _currentProject.Id;
            SelectedItem = currentProjectId == null ? null : Items.FirstOrDefault(i => !i.IsFolder && i.Id == currentProjectId.Value);
        }

        /// <summary>
        /// The folder's names from the top folder down, joined by "\"; a cycle in the parents ends
        /// the walk.
        /// </summary>
        private static string GetFolderPath(Guid folderId, IDictionary<Guid, FolderDataModel> folders)
        {
            var names = new List<string>();
            var seen = new HashSet<Guid>();
            while (folders.TryGetValue(folderId, out var folder) && seen.Add(folderId))
            {
                names.Insert(0, folder.Name);
                folderId = folder.ParentId;
            }

            return string.Join("\\", names);
        }
    }
}
