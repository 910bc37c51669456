using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.Metrics
{
    /// <summary>
    /// A conflict resolution tab: a decision for each clash, with its differences.
    /// </summary>
    public partial class MetricsView : UserControl
    {
        public MetricsView()
        {
            InitializeComponent();
        }
    }
}
