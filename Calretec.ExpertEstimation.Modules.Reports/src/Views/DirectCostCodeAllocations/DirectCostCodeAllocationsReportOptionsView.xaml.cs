/*
 * Code-behind for a WPF user control that contains no logic; its content is declared in the
 * matching XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.DirectCostCodeAllocations
{
    /// <summary>
    /// Interaction logic for DirectCostCodeAllocationsReportOptionsView.xaml
    /// </summary>
    public partial class DirectCostCodeAllocationsReportOptionsView : UserControl
    {
        public DirectCostCodeAllocationsReportOptionsView()
        {
            // Loads the XAML markup before the control is displayed.
            InitializeComponent();
        }
    }
}
