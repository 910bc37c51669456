/*
 * Code-behind for a WPF user control with no behaviour of its own beyond what its XAML markup
 * declares.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.GroupResourceCodeAllocations
{
    /// <summary>
    /// Interaction logic for GroupResourceCodeAllocationsReportOptionsView.xaml
    /// </summary>
    public partial class GroupResourceCodeAllocationsReportOptionsView : UserControl
    {
        public GroupResourceCodeAllocationsReportOptionsView()
        {
            // Loads the XAML, creating the named child elements.
            InitializeComponent();
        }
    }
}
