/*
 * Code-behind for a WPF user control whose content is declared only in its XAML markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.Metrics.MetricDetails
{
    /// <summary>
    /// Interaction logic for MetricDetailsReportOptionsView.xaml
    /// </summary>
    public partial class MetricDetailsReportOptionsView : UserControl
    {
        public MetricDetailsReportOptionsView()
        {
            // Builds the visual tree from the XAML.
            InitializeComponent();
        }
    }
}
