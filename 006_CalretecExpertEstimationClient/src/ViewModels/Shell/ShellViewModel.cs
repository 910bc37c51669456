using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using DevExpress.Xpf.Ribbon;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell
{
    /// <summary>
    /// The client's main window: it conducts the workspace whose tabs show the open screens, and
    /// shows the File menu's entries (Open, New, Close Project, Exit ...).
    /// </summary>
    public class ShellViewModel : Conductor<WorkspaceViewModel>, IHandle<CloseApplicationForServerChangeClientRequest>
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

        /// <summary>
        /// A project on another server is opened by the shell, which launches the client for that
        /// server once this one has closed; when the shell can't select it (project or server
        /// unknown, server offline) the client stays open.
        /// </summary>
        public void Handle(CloseApplicationForServerChangeClientRequest message)
        {
            message.IsHandled = true;
            if (App.CurrentShell?.SelectProject(message.ServerUri, message.ProjectId)?.IsSelected == true)
            {
                OpeningProjectOnAlternativeServer = true;
                Execute.OnUIThread(() => TryClose());
                return;
            }

            OpeningProjectOnAlternativeServer = false;
        }
    }
}
