#nullable enable

using System.Linq;
using Caliburn.Micro;
using DevExpress.Xpf.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Docking
{
    /// <summary>
    /// The tabs of the shell: a tab shown by the workspace is closed through the workspace (its
    /// screen's close routine runs first); in a dock layout, a tab is the layout panel that shows a
    /// screen's ribbon container, and closing it takes the panel out of the layout.
    /// </summary>
    public class TabManager : ITabManager
    {
        private DockLayoutManager? _dock;

        public void Initialize(DockLayoutManager dock)
        {
            _dock = dock;
        }

        public bool CloseTab(RibbonContainerViewModel viewModel)
        {
            if (viewModel.Parent is IConductor workspace)
            {
                workspace.DeactivateItem(viewModel, true);
                return viewModel.Parent == null;
            }

            var panel = _dock?.Panels.FirstOrDefault(p => p.GetRibbonContainerViewForLayoutPanel()?.DataContext == viewModel);
            return panel != null && _dock!.Panels.Remove(panel);
        }
    }
}
