/*
 * Code-behind for the calculation sheet properties control, holding no logic beyond loading its
 * XAML content.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ResourceCalculationSheets
{
    /// <summary>
    /// Interaction logic for CalculationSheetPropertiesView.xaml
    /// </summary>
    public partial class CalculationSheetPropertiesView : UserControl
    {
        public CalculationSheetPropertiesView()
        {
            InitializeComponent();
        }
    }
}
