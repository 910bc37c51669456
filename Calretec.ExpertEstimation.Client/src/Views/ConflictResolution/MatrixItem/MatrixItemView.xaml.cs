using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.MatrixItem
{
    /// <summary>
    /// A conflict resolution tab: a decision for each clash, with its differences.
    /// </summary>
    public partial class MatrixItemView : UserControl
    {
        public MatrixItemView()
        {
            InitializeComponent();
        }
    }
}
