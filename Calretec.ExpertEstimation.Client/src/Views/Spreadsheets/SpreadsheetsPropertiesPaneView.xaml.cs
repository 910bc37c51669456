/*
 * Code-behind for a properties pane that builds its XAML layout and exposes its zoomable item grid
 * through IHaveAGrid, so shared code can reach the grid without knowing this view.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Spreadsheets
{
    public partial class SpreadsheetsPropertiesPaneView : UserControl, IHaveAGrid
    {
        public SpreadsheetsPropertiesPaneView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the grid element named ItemsGrid in the XAML.
        /// </summary>
        public ZoomableGridControl Grid => ItemsGrid;
    }
}
