/*
 * Code-behind for a WPF user control that adds no logic to what its XAML declares.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.Metrics.MetricSummary
{
    /// <summary>
    /// Interaction logic for MetricSummaryReportOptionsView.xaml
    /// </summary>
    public partial class MetricSummaryReportOptionsView : UserControl
    {
        public MetricSummaryReportOptionsView()
        {
            // Loads the XAML markup before first use.
            InitializeComponent();
        }
    }
}
