using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.MatrixDetail
{
    /// <summary>
    /// Dialog for the place and template of a new matrix item.
    /// </summary>
    public partial class AddMatrixItemView : UserControl
    {
        public AddMatrixItemView() => InitializeComponent();
    }
}
