using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.CostEstimate
{
    /// <summary>
    /// A conflict resolution tab: a decision for each clash, with its differences.
    /// </summary>
    public partial class MatrixDefinesView : UserControl
    {
        public MatrixDefinesView()
        {
            InitializeComponent();
        }
    }
}
