/*
 * Code-behind for the cash flow results report options view; its constructor only loads the
 * markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CashFlowResults
{
    /// <summary>
    /// Interaction logic for CashFlowResultsReportOptionsView.xaml
    /// </summary>
    public partial class CashFlowResultsReportOptionsView : UserControl
    {
        public CashFlowResultsReportOptionsView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
