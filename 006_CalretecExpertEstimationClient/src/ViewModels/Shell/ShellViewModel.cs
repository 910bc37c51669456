using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using DevExpress.Xpf.Ribbon;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell
{
    /// <summary>
    /// The client's main window: it conducts the workspace whose tabs show the open screens, and
    /// shows the File menu's entries (Open, New, Close Project, Exit ...).
    /// </summary>
    public class ShellViewModel : Conductor<WorkspaceViewModel>
    {
        public ShellViewModel(WorkspaceViewModel workspace, IGlobalRibbonBuilder globalRibbonBuilder)
        {
            DisplayName = "Expert Estimation";
            FileMenuItems = globalRibbonBuilder.BuildGlobalMenuItems();
            ActivateItem(workspace);
        }

        /// <summary>
        /// The File menu's entries in their sort order.
        /// </summary>
        public IEnumerable<BackstageItem> FileMenuItems { get; }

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
