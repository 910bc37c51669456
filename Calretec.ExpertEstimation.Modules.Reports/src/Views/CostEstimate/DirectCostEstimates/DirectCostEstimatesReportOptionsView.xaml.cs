/*
 * Code-behind for the direct cost estimates report options view; the constructor only builds the
 * controls from its markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CostEstimate.DirectCostEstimates
{
    /// <summary>
    /// Interaction logic for DirectCostEstimatesReportOptionsView.xaml
    /// </summary>
    public partial class DirectCostEstimatesReportOptionsView : UserControl
    {
        public DirectCostEstimatesReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
