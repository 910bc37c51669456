/*
 * Code-behind for the code set item summary report options view; its constructor does nothing but
 * load the markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CodeSetItemSummary
{
    /// <summary>
    /// Interaction logic for CodeSetItemSummaryReportOptionsView.xaml
    /// </summary>
    public partial class CodeSetItemSummaryReportOptionsView : UserControl
    {
        public CodeSetItemSummaryReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
