#nullable enable

using DevExpress.Xpf.Docking;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Docking
{
    /// <summary>
    /// The tabs of the shell: a tab (or tool window) is closed through the workspace that shows it,
    /// its screen's close routine running first.
    /// </summary>
    public class TabManager : ITabManager
    {
        /// <summary>
        /// The workspace's dock layout holds its tabs and tool windows through the workspace, which
        /// closes them: the layout itself is not needed here.
        /// </summary>
        public void Initialize(DockLayoutManager dock)
        {
        }

        public bool CloseTab(RibbonContainerViewModel viewModel)
        {
            if (!(viewModel.Parent is WorkspaceViewModel workspace))
            {
                return false;
            }

            workspace.DeactivateItem(viewModel, true);
            return !workspace.Items.Contains(viewModel) && !workspace.ToolWindows.Contains(viewModel);
        }
    }
}
