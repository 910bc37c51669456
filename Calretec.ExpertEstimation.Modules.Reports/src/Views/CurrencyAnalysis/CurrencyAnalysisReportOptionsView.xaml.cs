/*
 * Code-behind for a WPF user control defined wholly by its XAML markup, with no extra logic.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CurrencyAnalysis
{
    /// <summary>
    /// Interaction logic for CurrencyAnalysisReportOptionsView.xaml
    /// </summary>
    public partial class CurrencyAnalysisReportOptionsView : UserControl
    {
        public CurrencyAnalysisReportOptionsView()
        {
            // Builds the control's visual content from the XAML.
            InitializeComponent();
        }
    }
}
