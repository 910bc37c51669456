/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Reports
{
    public partial class ReportsListView : UserControl
    {
        public ReportsListView()
        {
            InitializeComponent();
        }
    }
}
