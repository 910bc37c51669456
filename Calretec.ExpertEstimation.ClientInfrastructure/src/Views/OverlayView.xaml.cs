using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views
{
    /// <summary>
    /// The overlay's view: the hosted view model (ActiveItem, bound by name) under a line shown
    /// while the client is offline.
    /// </summary>
    public partial class OverlayView : UserControl
    {
        public OverlayView()
        {
            InitializeComponent();
        }
    }
}
