/*
 * Code-behind for the overhead cost estimates report options view; the constructor only builds the
 * controls from its markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CostEstimate.OverheadCostEstimates
{
    /// <summary>
    /// Interaction logic for OverheadCostEstimatesReportOptionsView.xaml
    /// </summary>
    public partial class OverheadCostEstimatesReportOptionsView : UserControl
    {
        public OverheadCostEstimatesReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
