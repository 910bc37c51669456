/*
 * Code-behind for the submission schedule report options view; its constructor does nothing but
 * load the markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.SubmissionSchedule
{
    /// <summary>
    /// Interaction logic for SubmissionScheduleReportOptionsView.xaml
    /// </summary>
    public partial class SubmissionScheduleReportOptionsView : UserControl
    {
        public SubmissionScheduleReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
