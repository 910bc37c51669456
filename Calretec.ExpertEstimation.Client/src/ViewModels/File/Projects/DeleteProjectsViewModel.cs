using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    /// <summary>
    /// Asks before the selected projects are deleted: the user must tick the confirmation, and may
    /// ask for the projects to be exported first. The projects screen deletes (and exports) when
    /// the dialog completes successfully.
    /// </summary>
    public class DeleteProjectsViewModel : PopupViewModel
    {
        public delegate DeleteProjectsViewModel Factory(ProjectInfoViewModel[] projects);

        private bool _exportBeforeDelete;
        private bool _confirmDelete;

        public DeleteProjectsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, ProjectInfoViewModel[] projects)
            : base(clientEventBroker, securityProvider)
        {
            Projects = projects ?? new ProjectInfoViewModel[0];
            DisplayName = Projects.Count == 1 ? $"Delete Project {Projects[0].Name}" : $"Delete {Projects.Count} Projects";
            IsReady = true;
        }

        public IReadOnlyList<ProjectInfoViewModel> Projects { get; }

        public bool ExportBeforeDelete
        {
            get => _exportBeforeDelete;
            set
            {
                if (_exportBeforeDelete == value) return;
                _exportBeforeDelete = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Deleting can't be undone: nothing is deleted until the user ticks this.
        /// </summary>
        public bool ConfirmDelete
        {
            get => _confirmDelete;
            set
            {
                if (_confirmDelete == value) return;
                _confirmDelete = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanDelete));
            }
        }

        public bool CanDelete => ConfirmDelete && Projects.Any();

        public IEnumerable<IResult> Delete()
        {
            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }

        public IEnumerable<IResult> Cancel()
        {
            yield return Close.Screen(this);
        }
    }
}
