using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.CostSchedule
{
    /// <summary>
    /// A conflict resolution tab: a decision for each clash, with its differences.
    /// </summary>
    public partial class ScheduleUserDefinedColumnsView : UserControl
    {
        public ScheduleUserDefinedColumnsView()
        {
            InitializeComponent();
        }
    }
}
