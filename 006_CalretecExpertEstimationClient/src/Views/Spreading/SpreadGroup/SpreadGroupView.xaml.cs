using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Spreading.SpreadGroup
{
    /// <summary>
    /// The spread groups, one row each.
    /// </summary>
    public partial class SpreadGroupView : UserControl
    {
        public SpreadGroupView() => InitializeComponent();
    }
}
