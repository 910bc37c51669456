/*
 * Code-behind for a WPF user control whose layout comes wholly from its XAML markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.GroupResource
{
    /// <summary>
    /// Interaction logic for GroupResourcesReportOptionsView.xaml
    /// </summary>
    public partial class GroupResourcesReportOptionsView : UserControl
    {
        public GroupResourcesReportOptionsView()
        {
            // Builds the element tree from the XAML markup.
            InitializeComponent();
        }
    }
}
