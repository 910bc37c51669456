/*
 * Code-behind for a WPF user control whose content and bindings live only in its XAML markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.CurrencySummary
{
    /// <summary>
    /// Interaction logic for CurrencySummaryReportOptionsView.xaml
    /// </summary>
    public partial class CurrencySummaryReportOptionsView : UserControl
    {
        public CurrencySummaryReportOptionsView()
        {
            // Loads the XAML so its elements exist.
            InitializeComponent();
        }
    }
}
