/*
 * Code-behind for a WPF user control that adds nothing beyond what its XAML markup declares.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CostSummary.OverheadCostSummary
{
    /// <summary>
    /// Interaction logic for OverheadCostSummaryReportOptionsView.xaml
    /// </summary>
    public partial class OverheadCostSummaryReportOptionsView : UserControl
    {
        public OverheadCostSummaryReportOptionsView()
        {
            // Loads the XAML markup, which creates the named child elements.
            InitializeComponent();
        }
    }
}
