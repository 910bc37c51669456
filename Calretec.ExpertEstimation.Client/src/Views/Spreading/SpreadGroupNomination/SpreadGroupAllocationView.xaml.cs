using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Spreading.SpreadGroupNomination
{
    /// <summary>
    /// The direct cost schedule lines with the spread group each is nominated to, one row each.
    /// </summary>
    public partial class SpreadGroupAllocationView : UserControl
    {
        public SpreadGroupAllocationView() => InitializeComponent();
    }
}
