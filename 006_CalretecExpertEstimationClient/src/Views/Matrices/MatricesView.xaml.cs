using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.Client.Views.Matrices
{
    /// <summary>
    /// The matrices, one row each; an edited value goes to the screen, which sends it on.
    /// </summary>
    public partial class MatricesView : UserControl
    {
        public MatricesView() => InitializeComponent();

        private void TableView_OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Row is MatrixViewModel row)
            {
                (DataContext as MatricesViewModel)?.UpdateField(new[] { row }, e.Column.FieldName, e.Value, e.OldValue);
            }
        }
    }
}
