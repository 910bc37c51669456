/*
 * Code-behind for a WPF user control defined entirely in XAML, with no added logic.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.ItemResourceUnitAnalysis
{
    /// <summary>
    /// Interaction logic for ItemResourceUnitAnalysisReportOptionsView.xaml
    /// </summary>
    public partial class ItemResourceUnitAnalysisReportOptionsView : UserControl
    {
        public ItemResourceUnitAnalysisReportOptionsView()
        {
            // Loads the XAML markup so its named elements can be reached.
            InitializeComponent();
        }
    }
}
