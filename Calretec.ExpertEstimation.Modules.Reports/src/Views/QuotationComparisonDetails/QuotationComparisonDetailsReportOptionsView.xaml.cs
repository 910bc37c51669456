/*
 * Constructs the quotation comparison details report options view by loading its XAML layout.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Views.QuotationComparisonDetails
{
    /// <summary>
    /// Interaction logic for QuotationComparisonDetailsReportOptionsView.xaml
    /// </summary>
    public partial class QuotationComparisonDetailsReportOptionsView
    {
        public QuotationComparisonDetailsReportOptionsView()
            : base()
        {

            // Named controls are usable only after this call runs.
            InitializeComponent();
        }
    }
}
