/*
 * Code-behind for the code set resources report options view, whose constructor only loads the
 * XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CodeSetResource
{
    /// <summary>
    /// Interaction logic for CodeSetResourcesReportOptionsView.xaml
    /// </summary>
    public partial class CodeSetResourcesReportOptionsView : UserControl
    {
        public CodeSetResourcesReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
