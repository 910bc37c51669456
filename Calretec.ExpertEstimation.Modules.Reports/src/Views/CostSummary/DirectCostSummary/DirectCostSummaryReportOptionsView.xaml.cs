/*
 * Code-behind for a WPF user control with no logic of its own; everything it shows is declared in
 * XAML.
 */
using DevExpress.Xpf.Core;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CostSummary.DirectCostSummary
{
    /// <summary>
    /// Interaction logic for DirectCostSummaryReportOptionsView.xaml
    /// </summary>
    public partial class DirectCostSummaryReportOptionsView : UserControl
    {
        public DirectCostSummaryReportOptionsView()
        {
            // Builds the element tree from the XAML before the control is used.
            InitializeComponent();
        }
    }
}
