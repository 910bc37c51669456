/*
 * Code-behind for the rate sync view; it loads its XAML and exposes its resource grid through
 * IHaveAGrid.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Resources
{
    public partial class SyncBaseResourceRatesView : UserControl,
        IHaveAGrid
    {
        public ZoomableGridControl Grid
        {
            get { return ResourcesGrid; }
        }

        public SyncBaseResourceRatesView()
        {
            InitializeComponent();
        }
    }
}
