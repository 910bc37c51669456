/*
 * Code-behind for a WPF user control that only builds its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Spreading.SpreadResults
{
    public partial class SpreadResultsItemPropertiesView : UserControl
    {
        public SpreadResultsItemPropertiesView()
        {
            InitializeComponent();
        }
    }
}
