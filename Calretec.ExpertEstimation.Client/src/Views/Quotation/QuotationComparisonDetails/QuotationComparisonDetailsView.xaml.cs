using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Quotation.QuotationComparisonDetails
{
    /// <summary>
    /// The quoters of a quotation comparison, one row each.
    /// </summary>
    public partial class QuotationComparisonDetailsView : UserControl
    {
        public QuotationComparisonDetailsView() => InitializeComponent();
    }
}
