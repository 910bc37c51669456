/*
 * Code-behind for a WPF user control that focuses the comparison name box on load and exposes its
 * subcontractor items grid.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;

using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CreateSubcontractorComparison
{
    public partial class CreateSubcontractorComparisonView : UserControl, IHaveAGrid
    {
        public CreateSubcontractorComparisonView()
        {
            this.InitializeComponent();
            // Focus waits for Loaded because during construction the control is not yet in a
            // visual tree, so focusing there would not take effect.
            this.Loaded += (sender, args) => NewComparisonName.Focus();
        }

        public ZoomableGridControl Grid => this.SubcontractorItems;
    }
}
