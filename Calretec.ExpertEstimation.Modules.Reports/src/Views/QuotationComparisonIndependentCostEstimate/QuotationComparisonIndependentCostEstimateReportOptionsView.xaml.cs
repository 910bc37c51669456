/*
 * Constructs the independent cost estimate options view for quotation comparison reports; the
 * constructor does nothing but load the XAML markup.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Views.QuotationComparisonIndependentCostEstimate
{
    /// <summary>
    /// Interaction logic for QuotationComparisonIndependentCostEstimateReportOptionsView.xaml
    /// </summary>
    public partial class QuotationComparisonIndependentCostEstimateReportOptionsView
    {
        public QuotationComparisonIndependentCostEstimateReportOptionsView()
            : base()
        {

            // Loads the markup and assigns its named elements to fields.
            InitializeComponent();
        }
    }
}
