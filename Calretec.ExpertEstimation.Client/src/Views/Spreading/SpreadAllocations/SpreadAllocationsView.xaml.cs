using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Spreading.SpreadAllocations
{
    /// <summary>
    /// The overhead and hidden direct items whose cost is spread, one row each.
    /// </summary>
    public partial class SpreadAllocationsView : UserControl
    {
        public SpreadAllocationsView() => InitializeComponent();
    }
}
