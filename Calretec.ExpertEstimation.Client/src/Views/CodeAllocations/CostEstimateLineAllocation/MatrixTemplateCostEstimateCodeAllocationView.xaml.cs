using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CodeAllocations.CostEstimateLineAllocation
{
    /// <summary>
    /// The cost estimate lines for code allocation, one row each.
    /// </summary>
    public partial class MatrixTemplateCostEstimateCodeAllocationView : UserControl
    {
        public MatrixTemplateCostEstimateCodeAllocationView() => InitializeComponent();
    }
}
