using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CodeAllocations.DirectCostScheduleItemAllocation
{
    /// <summary>
    /// The direct cost schedule items for code allocation, one row each.
    /// </summary>
    public partial class DirectCostScheduleItemCodeAllocationView : UserControl
    {
        public DirectCostScheduleItemCodeAllocationView() => InitializeComponent();
    }
}
