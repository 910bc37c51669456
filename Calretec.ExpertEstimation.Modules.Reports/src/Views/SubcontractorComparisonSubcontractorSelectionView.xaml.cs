/*
 * Code-behind for the subcontractor comparison subcontractor selection view; the constructor only
 * loads its markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views
{
    /// <summary>
    /// Interaction logic for SubcontractorComparisonSubcontractorSelectionView.xaml
    /// </summary>
    public partial class SubcontractorComparisonSubcontractorSelectionView : UserControl
    {
        public SubcontractorComparisonSubcontractorSelectionView()
        {
            // Named controls from the XAML are null until this runs.
            InitializeComponent();
        }
    }
}
