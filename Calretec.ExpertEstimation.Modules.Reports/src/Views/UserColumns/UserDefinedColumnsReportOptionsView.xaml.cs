/*
 * Code-behind for the user defined columns report options view; its constructor only loads the
 * XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.UserColumns
{
    /// <summary>
    /// Interaction logic for UserDefinedColumnsReportOptionsView.xaml
    /// </summary>
    public partial class UserDefinedColumnsReportOptionsView : UserControl
    {
        public UserDefinedColumnsReportOptionsView()
        {
            // Creates the controls declared in the markup.
            InitializeComponent();
        }
    }
}
