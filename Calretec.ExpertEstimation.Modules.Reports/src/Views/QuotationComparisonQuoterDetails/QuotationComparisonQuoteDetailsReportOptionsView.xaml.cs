/*
 * Defines the quote details report options panel as a WPF UserControl whose constructor loads its
 * XAML layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.QuotationComparisonQuoterDetails
{
    /// <summary>
    /// Interaction logic for QuotationComparisonQuoteDetailsReportOptionsView.xaml
    /// </summary>
    public partial class QuotationComparisonQuoteDetailsReportOptionsView : UserControl
    {
        /// <summary>
        /// The explicit base() call does what C# would do implicitly.
        /// </summary>
        public QuotationComparisonQuoteDetailsReportOptionsView()
            : base()
        {
            
            InitializeComponent();
        }
    }
}
