/*
 * Code-behind for the code set values report options view; construction just loads the markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CodeSetValues
{
    /// <summary>
    /// Interaction logic for CodeSetReportOptionsView.xaml
    /// </summary>
    public partial class CodeSetReportOptionsView : UserControl
    {
        public CodeSetReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
