/*
 * Code-behind for the direct cost schedule grid that passes grid events to the view model instead
 * of changing rows itself. Editor opening, cell commits and row double clicks each go to the
 * DirectCostScheduleViewModel found in DataContext. With no such view model, every editor is
 * refused and the other events do nothing. The copy request is answered straight from the grid's
 * selection.
 */
using System;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CostSchedules.Direct
{
    /// <summary>
    /// The direct cost schedule's grid. It gives the screen's clipboard copy the selected cells, and
    /// the screen decides which cells can be edited, takes the edited values and opens a row's
    /// cost estimate on a double click.
    /// </summary>
    public partial class DirectCostScheduleView : UserControl, IHaveAGrid, IHaveLockScope,
        IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        public DirectCostScheduleView()
        {
            InitializeComponent();
        }

        public ZoomableGridControl Grid => CostScheduleItems;

        /// <summary>
        /// SetLockScope is the only writer, so the scope stays Guid.Empty until it is called.
        /// </summary>
        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private DirectCostScheduleViewModel ViewModel => DataContext as DirectCostScheduleViewModel;

        private void TableView_OnShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            // Comparing with true also cancels the editor when the view model is missing or
            // CanEditField returns false. A row that is not a schedule item reaches CanEditField
            // as null.
            e.Cancel = ViewModel?.CanEditField(e.Row as DirectCostScheduleItemViewModel, e.Column.FieldName) != true;
        }

        private void TableView_OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Row is DirectCostScheduleItemViewModel row)
            {
                // The single row is wrapped in an array because UpdateField takes a batch of rows.
                // Rows of any other type are ignored.
                ViewModel?.UpdateField(new[] { row }, e.Column.FieldName, e.Value, e.OldValue);
            }
        }

        private void TableView_OnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // When the hit row is not a schedule item, the as cast passes null to
            // OpenCostEstimate.
            ViewModel?.OpenCostEstimate(Grid.GetRow(e.HitInfo.RowHandle) as DirectCostScheduleItemViewModel);
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }
    }
}
