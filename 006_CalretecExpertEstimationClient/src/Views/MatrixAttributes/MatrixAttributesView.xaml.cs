using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.MatrixAttributes
{
    /// <summary>
    /// The attributes of a matrix, one row each.
    /// </summary>
    public partial class MatrixAttributesView : UserControl
    {
        public MatrixAttributesView() => InitializeComponent();
    }
}
