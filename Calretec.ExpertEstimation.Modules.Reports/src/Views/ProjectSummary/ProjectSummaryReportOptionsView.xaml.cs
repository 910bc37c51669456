/*
 * Code-behind for a WPF user control with no added logic; everything it shows is declared in XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.ProjectSummary
{
    /// <summary>
    /// Interaction logic for ProjectSummaryReportOptionsView.xaml
    /// </summary>
    public partial class ProjectSummaryReportOptionsView : UserControl
    {
        public ProjectSummaryReportOptionsView()
        {
            // Builds the visual content from the XAML markup.
            InitializeComponent();
        }
    }
}
