/*
 * Code-behind that exposes this debug view's zoomable grid through IHaveAGrid.
 */
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Debug
{
    public partial class CurrentConnectedClientsView : UserControl, IHaveAGrid
    {
        public CurrentConnectedClientsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands back the grid named in XAML, so callers can reach it without knowing this view
        /// type.
        /// </summary>
        public ZoomableGridControl Grid
        {
            get { return CurrentConnectedClientsGrid; }
        }
    }
}
