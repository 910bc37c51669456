/*
 * Code-behind for the take-off calculations report options view; its constructor does nothing but
 * load the markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.TakeOffCalculations
{
    /// <summary>
    /// Interaction logic for TakeOffCalculationsReportOptionsView.xaml
    /// </summary>
    public partial class TakeOffCalculationsReportOptionsView : UserControl
    {
        public TakeOffCalculationsReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
