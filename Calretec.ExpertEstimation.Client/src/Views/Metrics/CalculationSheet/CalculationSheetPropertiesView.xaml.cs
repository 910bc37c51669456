/*
 * Code-behind for the calculation sheet properties view; its constructor only loads the
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Metrics.CalculationSheet
{
    public partial class CalculationSheetPropertiesView : UserControl
    {
        public CalculationSheetPropertiesView()
        {
            InitializeComponent();
        }
    }
}
