using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.CostEstimate
{
    /// <summary>
    /// A conflict resolution tab: each incompatible matrix component with its differences.
    /// </summary>
    public partial class IncompatibleMatrixComponentsView : UserControl
    {
        public IncompatibleMatrixComponentsView()
        {
            InitializeComponent();
        }
    }
}
