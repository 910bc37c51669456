using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.CostSchedule
{
    /// <summary>
    /// A conflict resolution tab: each clashing schedule question define with its decision and value.
    /// </summary>
    public partial class ScheduleQuestionDefinesView : UserControl
    {
        public ScheduleQuestionDefinesView()
        {
            InitializeComponent();
        }
    }
}
