/*
 * Code-behind for the subcontractor comparisons report options view; the constructor only loads
 * its markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.SubcontractorComparisons
{
    /// <summary>
    /// Interaction logic for SubcontractorComparisonsReportOptionsView.xaml
    /// </summary>
    public partial class SubcontractorComparisonsReportOptionsView : UserControl
    {
        public SubcontractorComparisonsReportOptionsView()
        {
            // Anything that uses named controls must come after this.
            InitializeComponent();
        }
    }
}
