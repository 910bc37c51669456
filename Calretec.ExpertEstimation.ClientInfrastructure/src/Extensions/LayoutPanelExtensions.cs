/*
 * Extension method that finds the RibbonContainerView placed inside a docking LayoutPanel.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.Views;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class LayoutPanelExtensions
    {
        public static RibbonContainerView GetRibbonContainerViewForLayoutPanel(this LayoutPanel panel)
        {
            // Expects Content to be a ContentControl whose own Content is the view. A null panel
            // or null content gives null, a different view type gives null, and non-ContentControl
            // content throws InvalidCastException.
            return ((ContentControl)panel?.Content)?.Content as RibbonContainerView;
        }
    }
}
