using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CodeAllocations.MatrixTemplateCodeAllocation
{
    /// <summary>
    /// The matrix cost estimate templates for code allocation, one row each.
    /// </summary>
    public partial class MatrixTemplateCodeAllocationView : UserControl
    {
        public MatrixTemplateCodeAllocationView() => InitializeComponent();
    }
}
