using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell
{
    /// <summary>
    /// The client's main window: it conducts the workspace whose tabs show the open screens.
    /// </summary>
    public class ShellViewModel : Conductor<WorkspaceViewModel>
    {
        public ShellViewModel(WorkspaceViewModel workspace)
        {
            DisplayName = "Expert Estimation";
            ActivateItem(workspace);
        }

        /// <summary>
        /// Set while the client closes to open a project on another server; closing then asks no
        /// confirmation.
        /// </summary>
        public bool OpeningProjectOnAlternativeServer { get; set; }

        /// <summary>
        /// Set when the client closes because a security check failed; closing then asks no
        /// confirmation.
        /// </summary>
        public bool ClosingDueToFailedSecurity { get; set; }
    }
}
