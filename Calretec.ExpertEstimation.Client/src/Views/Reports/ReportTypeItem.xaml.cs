using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Reports
{
    /// <summary>
    /// A row of the reports list: the view the client's locator finds for the row's model
    /// (ViewModels.Reports.ReportTypeItem), showing the report's name.
    /// </summary>
    public partial class ReportTypeItem : UserControl
    {
        public ReportTypeItem()
        {
            InitializeComponent();
        }
    }
}
