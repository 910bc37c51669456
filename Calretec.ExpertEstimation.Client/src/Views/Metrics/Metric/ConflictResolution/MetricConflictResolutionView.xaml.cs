/*
 * Code-behind for the metric conflict resolution view; its constructor only loads the XAML-defined
 * layout.
 */
using System.Windows.Controls;


namespace Calretec.ExpertEstimation.Client.Views.Metrics.Metric.ConflictResolution
{
    /// <summary>
    /// Interaction logic for MetricConflictResolutionView.xaml
    /// </summary>
    public partial class MetricConflictResolutionView : UserControl
    {
        public MetricConflictResolutionView()
        {
            InitializeComponent();
        }
    }
}
