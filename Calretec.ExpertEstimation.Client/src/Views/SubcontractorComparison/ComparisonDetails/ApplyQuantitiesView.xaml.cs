/*
 * Code-behind for the apply-quantities view; it only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.ComparisonDetails
{
    public partial class ApplyQuantitiesView : UserControl
    {
        public ApplyQuantitiesView()
        {
            InitializeComponent();
        }
    }
}
