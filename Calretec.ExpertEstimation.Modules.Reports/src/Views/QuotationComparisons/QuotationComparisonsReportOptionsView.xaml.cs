/*
 * Creates the quotation comparisons report options view; its constructor does nothing but load the
 * XAML-defined content.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.QuotationComparisons
{
    /// <summary>
    /// Interaction logic for QuotationComparisonsReportOptionsView.xaml
    /// </summary>
    public partial class QuotationComparisonsReportOptionsView
    {
        public QuotationComparisonsReportOptionsView()
            : base()
        {
               
            // Any code added to this constructor should follow this call, since named controls are
            // null before it.
            InitializeComponent();
        }
    }
}
