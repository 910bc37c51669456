/*
 * Contract for tab handling that is given a DevExpress DockLayoutManager through Initialize;
 * CloseTab returns a bool for a ribbon container view model.
 */
#nullable enable

using DevExpress.Xpf.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Docking
{
    public interface ITabManager
    {
        void Initialize(DockLayoutManager dock);
        bool CloseTab(RibbonContainerViewModel viewModel);
    }
}
