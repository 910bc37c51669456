using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CodeAllocations.ResourceCodeAllocation
{
    /// <summary>
    /// The resources for code allocation, one row each.
    /// </summary>
    public partial class ResourceCodeAllocationView : UserControl
    {
        public ResourceCodeAllocationView() => InitializeComponent();
    }
}
