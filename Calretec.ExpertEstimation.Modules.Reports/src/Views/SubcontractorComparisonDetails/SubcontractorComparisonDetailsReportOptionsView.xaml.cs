/*
 * Code-behind for the subcontractor comparison details report options view; the constructor only
 * builds its controls from the markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.SubcontractorComparisonDetails
{
    /// <summary>
    /// Interaction logic for SubcontractorComparisonDetailsReportOptionsView.xaml
    /// </summary>
    public partial class SubcontractorComparisonDetailsReportOptionsView : UserControl
    {
        public SubcontractorComparisonDetailsReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
