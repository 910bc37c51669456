using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.DataRelay
{
    /// <summary>
    /// A conflict resolution tab: a decision for each clash, with its differences.
    /// </summary>
    public partial class MICETMatrixDefinesView : UserControl
    {
        public MICETMatrixDefinesView()
        {
            InitializeComponent();
        }
    }
}
