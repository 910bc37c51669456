/*
 * WPF user control whose content is defined entirely in its XAML markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views {
    /// <summary>
    /// Interaction logic for CostScheduleItemSelectionView.xaml
    /// </summary>
    public partial class CostScheduleItemSelectionView : UserControl {

        public CostScheduleItemSelectionView() {
            // Builds the XAML-declared elements; named fields stay null until this runs.
            InitializeComponent();
        }
    }
}
