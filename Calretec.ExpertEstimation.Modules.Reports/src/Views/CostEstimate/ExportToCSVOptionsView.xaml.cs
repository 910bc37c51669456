/*
 * Code-behind for a WPF user control whose layout and behaviour come entirely from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CostEstimate
{
    /// <summary>
    /// Interaction logic for ExportToCSVOptionsView.xaml
    /// </summary>
    public partial class ExportToCSVOptionsView : UserControl
    {
        public ExportToCSVOptionsView()
        {
            // Loads the paired XAML markup, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
