using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Matrices
{
    /// <summary>
    /// The matrices, one row each.
    /// </summary>
    public partial class MatricesView : UserControl
    {
        public MatricesView() => InitializeComponent();
    }
}
