/*
 * Builds the list of folders a given folder may be moved under, and sends the move to the server.
 * The constructor looks the folder up by id and grows a set of excluded ids from the folder down
 * through its descendants. It keeps the remaining folders where the user holds the folder-creation
 * privilege, labels each with a path built only from the kept folders, and sorts them by that
 * path. DestinationFolderId drives CanOK; OK sends the new parent and then either reports the
 * server's errors or closes with CompletedSuccessfully set.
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
    /// Moves a project folder (with everything below it) under another folder. Offered are the
    /// folders the user may create folders in, except the folder itself and its descendants (a
    /// folder can't go below itself).
    /// </summary>
    public class MoveFolderToFolderPopupViewModel : PopupViewModel
    {
        /// <summary>
        /// Factory taking the id of the folder to move.
        /// </summary>
        public delegate MoveFolderToFolderPopupViewModel Factory(Guid folderId);

        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly FolderDataModel _folder;
        private Guid? _destinationFolderId;

        public MoveFolderToFolderPopupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProjectsProvider projectsProvider, IProjectManagementCommandService projectManagementCommandService, Guid folderId)
            : base(clientEventBroker, securityProvider)
        {
            _projectManagementCommandService = projectManagementCommandService;
            // Null when the provider doesn't know the id. The display name then has no folder
            // name, FolderId reads Guid.Empty and CanOK stays false.
            _folder = projectsProvider.GetFolderForId(folderId);
            DisplayName = $"Move Folder {_folder?.Name}";

            var allFolders = projectsProvider.GetFolders(true, false).ToArray();
            var excluded = new HashSet<Guid> { folderId };
            // Descendants are found level by level, so a folder listed before its parent is still
            // reached.
            bool added;
            // The loop repeats until a pass adds nothing. Example: A is moved, and C (child of B)
            // is listed before B (child of A). The first pass adds only B, because C's parent is
            // not yet excluded when C is checked; the second pass adds C, and the third adds
            // nothing.
            do
            {
                added = false;
                foreach (var folder in allFolders.Where(f => !excluded.Contains(f.Id) && excluded.Contains(f.ParentId) && f.Id != f.ParentId))
                {
                    // HashSet.Add returns false for an id already present, so added becomes true
                    // only when a pass finds a new descendant.
                    added |= excluded.Add(folder.Id);
                }
            } while (added);

            // Paths are built from the kept folders only, so an excluded or inaccessible ancestor
            // cuts a path short at that point.
            var listed = allFolders
                .Where(f => !excluded.Contains(f.Id) && SecurityProvider.HasAccessAtNode<CanCreateProjectFoldersPrivilege>(f.Id, false))
                .Select(f => new FolderViewModel(f))
                .ToArray();
            var byId = listed.ToDictionary(f => f.Id);
            foreach (var folder in listed)
            {
                folder.UpdatePath(byId);
            }

            // Sorted by full path, culture-aware and ignoring case.
            DestinationFolders = new BindableCollection<FolderViewModel>(listed.OrderBy(f => f.Path, StringComparer.CurrentCultureIgnoreCase));
            IsReady = true;
        }

        public Guid FolderId => _folder?.Id ?? Guid.Empty;

        public BindableCollection<FolderViewModel> DestinationFolders { get; }

        public Guid? DestinationFolderId
        {
            get => _destinationFolderId;
            set
            {
                if (_destinationFolderId == value) return;
                _destinationFolderId = value;
                NotifyOfPropertyChange();
                // CanOK depends on the destination, so its change is announced together with it.
                NotifyOfPropertyChange(nameof(CanOK));
            }
        }

        /// <summary>
        /// A destination must be chosen and differ from the folder's current parent.
        /// </summary>
        public bool CanOK => _folder != null && DestinationFolderId.HasValue && DestinationFolderId.Value != _folder.ParentId
                             && DestinationFolders.Any(f => f.Id == DestinationFolderId.Value);

        public IEnumerable<IResult> OK()
        {
            // OK expects CanOK to hold: it reads _folder and DestinationFolderId.Value directly,
            // so it must not run while either is missing.
            var response = _projectManagementCommandService.UpdateFolderParent(new UpdateFolderParentRequest
            {
                FolderId = _folder.Id,
                NewParentFolderId = DestinationFolderId.Value
            });

            if (!response.Success)
            {
                // The server's error messages are joined one per line into a single alert.
                Alert.OfError("Move Folder", string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
                yield return Stop.Now();
            }

            // Marks the move as done before closing; Cancel closes without it.
            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }

        public IEnumerable<IResult> Cancel()
        {
            yield return Close.Screen(this);
        }
    }
}
