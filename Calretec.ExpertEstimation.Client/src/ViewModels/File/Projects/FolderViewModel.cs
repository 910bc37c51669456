using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    /// <summary>
    /// A folder a new project can be created in, with its path through the listed folders.
    /// </summary>
    public class FolderViewModel : PropertyChangedBase, IIdentifiable
    {
        public delegate FolderViewModel Factory(FolderDataModel folder);

        private readonly FolderDataModel _folder;
        private string _path;

        public FolderViewModel(FolderDataModel folder)
        {
            _folder = folder;
            _path = folder.Name;
        }

        public Guid Id => _folder.Id;

        public Guid ParentId => _folder.ParentId;

        public string Name => _folder.Name;

        /// <summary>
        /// The names from the top listed ancestor down to this folder, joined by "\".
        /// </summary>
        public string Path
        {
            get => _path;
            private set
            {
                if (_path == value)
                {
                    return;
                }

                _path = value;
                NotifyOfPropertyChange(() => Path);
            }
        }

        /// <summary>
        /// Rebuilds the path from the folders listed so far; an ancestor not listed (or a cycle)
        /// ends the path there.
        /// </summary>
        public void UpdatePath(IDictionary<Guid, FolderViewModel> listedFolders)
        {
            var names = new List<string> { Name };
            var seen = new HashSet<Guid> { Id };
            var parentId = ParentId;
            while (listedFolders.TryGetValue(parentId, out var parent) && seen.Add(parentId))
            {
                names.Insert(0, parent.Name);
                parentId = parent.ParentId;
            }

            Path = string.Join("\\", names);
        }
    }
}
