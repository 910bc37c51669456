using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views
{
    /// <summary>
    /// Interaction logic for ReportView.xaml: the view of every report screen ([UseView] on
    /// ReportViewModel), the print preview of its report beside its options.
    /// </summary>
    public partial class ReportView : UserControl
    {
        public ReportView()
        {
            InitializeComponent();
        }
    }
}
