using System;
using System.Windows.Controls;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.Client.Views.Matrices
{
    /// <summary>
    /// The matrices, one row each; an edited value goes to the screen, which sends it on.
    /// </summary>
    public partial class MatricesView : UserControl, IHaveLockScope, IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        public MatricesView() => InitializeComponent();

        private void TableView_OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Row is MatrixViewModel row)
            {
                (DataContext as MatricesViewModel)?.UpdateField(new[] { row }, e.Column.FieldName, e.Value, e.OldValue);
            }
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        /// <summary>
        /// Answers the screen's Copy with the grid's selected cells.
        /// </summary>
        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = ItemsGrid.GetSelectedContentsForClipboardIncludingGroups();
        }
    }
}
