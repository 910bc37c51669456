/*
 * Code-behind for a WPF user control with no logic of its own; its content is declared in the
 * paired XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.OverheadCostCodeAllocations
{
    /// <summary>
    /// Interaction logic for OverheadCostCodeAllocationsReportOptionsView.xaml
    /// </summary>
    public partial class OverheadCostCodeAllocationsReportOptionsView : UserControl
    {
        public OverheadCostCodeAllocationsReportOptionsView()
        {
            // Builds the element tree from the XAML markup.
            InitializeComponent();
        }
    }
}
