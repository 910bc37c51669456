using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.CostEstimate
{
    /// <summary>
    /// A conflict resolution tab: append the pasted schedules or replace the existing ones.
    /// </summary>
    public partial class CostEstimateAppendOrReplaceView : UserControl
    {
        public CostEstimateAppendOrReplaceView()
        {
            InitializeComponent();
        }
    }
}
