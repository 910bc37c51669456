using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.ToDoList
{
    /// <summary>
    /// Interaction logic for ToDoListReportOptionsView.xaml
    /// </summary>
    public partial class ToDoListReportOptionsView : UserControl
    {
        /// <summary>
        /// Empty Grid: the to-do list report exposes no options here.
        /// </summary>
        public ToDoListReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
