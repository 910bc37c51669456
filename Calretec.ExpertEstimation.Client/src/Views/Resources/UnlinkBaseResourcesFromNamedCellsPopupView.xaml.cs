/*
 * Code-behind for the popup that unlinks base resources from named cells; it does nothing beyond
 * loading its XAML.
 */
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

namespace Calretec.ExpertEstimation.Client.Views.Resources
{
    /// <summary>
    ///     Interaction logic for UnlinkBaseResourcesFromNamedCellsPopupView.xaml
    /// </summary>
    public partial class UnlinkBaseResourcesFromNamedCellsPopupView : UserControl
    {
        public UnlinkBaseResourcesFromNamedCellsPopupView()
        {
            InitializeComponent();
        }
    }
}
