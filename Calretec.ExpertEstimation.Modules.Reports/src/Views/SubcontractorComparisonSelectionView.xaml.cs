/*
 * Code-behind for the subcontractor comparison selection view; its constructor only loads the
 * markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views
{
    /// <summary>
    /// Interaction logic for SubcontractorComparisonSelectionView.xaml
    /// </summary>
    public partial class SubcontractorComparisonSelectionView : UserControl
    {
        public SubcontractorComparisonSelectionView()
        {
            // Named controls exist only once this has run.
            InitializeComponent();
        }
    }
}
