/*
 * Code-behind for the subcontractor comparison subcontractor details report options view; the
 * constructor only loads its controls from the markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.SubcontractorComparisonSubcontractorDetails
{
    /// <summary>
    /// Interaction logic for SubcontractorComparisonSubcontractorDetailsReportOptionsView.xaml
    /// </summary>
    public partial class SubcontractorComparisonSubcontractorDetailsReportOptionsView : UserControl
    {
        public SubcontractorComparisonSubcontractorDetailsReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
