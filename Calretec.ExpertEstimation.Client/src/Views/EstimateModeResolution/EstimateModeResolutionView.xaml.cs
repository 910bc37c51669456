/*
 * Code-behind for the estimate mode resolution view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.EstimateModeResolution
{
    public partial class EstimateModeResolutionView : UserControl
    {
        public EstimateModeResolutionView()
        {
            InitializeComponent();
        }
    }
}
