using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Spreading.SpreadAllocations.DirectCostSpreadAllocations
{
    /// <summary>
    /// The direct cost schedule items that receive spread allocations, one row each.
    /// </summary>
    public partial class DirectCostScheduleSpreadAllocationsView : UserControl
    {
        public DirectCostScheduleSpreadAllocationsView() => InitializeComponent();
    }
}
