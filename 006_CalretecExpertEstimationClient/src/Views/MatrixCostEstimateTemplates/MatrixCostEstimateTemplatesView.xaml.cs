using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.MatrixCostEstimateTemplates
{
    /// <summary>
    /// The cost estimate templates of a matrix, one row each.
    /// </summary>
    public partial class MatrixCostEstimateTemplatesView : UserControl
    {
        public MatrixCostEstimateTemplatesView() => InitializeComponent();
    }
}
