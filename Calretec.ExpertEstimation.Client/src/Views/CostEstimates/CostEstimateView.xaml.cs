using System;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CostEstimates
{
    /// <summary>
    /// The grid of a cost estimate's lines, shared by the estimate screens ([UseView] of
    /// CostEstimateViewModel).
    /// </summary>
    public partial class CostEstimateView : ICanCancelEditing, IHaveLockScope, IHandle<CopySelectedCellsToClipboardClientRequest>,
        IHandle<CommitGridEditClientRequest>, IHaveAGrid
    {
        public CostEstimateView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The schedule items' estimates stop the grid's own copy when their copy action can't run.
        /// </summary>
        private void CostEstimateLines_OnCopyingToClipboard(object sender, CopyingToClipboardEventArgs e)
        {
            var results = (DataContext as DirectCostScheduleItemCostEstimateViewModel)?.OnCopyingToClipboard(e)
                          ?? (DataContext as OverheadCostScheduleItemCostEstimateViewModel)?.OnCopyingToClipboard(e);
            if (results != null)
            {
                Coroutine.BeginExecute(results.GetEnumerator());
            }
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public ZoomableGridControl Grid => CostEstimateLines;

        private CostEstimateViewModel ViewModel => DataContext as CostEstimateViewModel;

        /// <summary>
        /// A cell opens for editing only where the line takes the field (and the screen is not
        /// read only).
        /// </summary>
        private void TableView_OnShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            e.Cancel = ViewModel == null || ViewModel.IsReadOnly || e.Row is not CostEstimateLineViewModel line
                || line.IsFieldReadOnly(e.Column.FieldName) || !Enum.TryParse(e.Column.FieldName, out CostEstimateLineFields _);
        }

        /// <summary>
        /// The typed value goes through the screen's update strategies (undoable); a resource picked
        /// in the resource cell (by its id) is set on the line through the screen's undoable
        /// resource change, from the line's resource as it was before the grid posted the pick.
        /// </summary>
        private void TableView_OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Row is not CostEstimateLineViewModel line || !Enum.TryParse(e.Column.FieldName, out CostEstimateLineFields field))
            {
                return;
            }

            if (field != CostEstimateLineFields.ResourceId)
            {
                ViewModel?.UpdateLines(new[] { line }, field, new[] { e.Value }, new[] { e.OldValue });
            }
            else if (e.Value is Guid resourceId && ViewModel != null)
            {
                line.ResourceId = (Guid?)e.OldValue;
                ViewModel.Handle(new SetCostEstimateLineResourceClientRequest(ViewModel.LockScope, line.Id, resourceId));
            }
        }

        /// <summary>
        /// A resource name typed on the line that matches none of the cell's resources: the screen
        /// sets the resource of that name, or adds one.
        /// </summary>
        private void ResourceName_OnProcessNewValue(DependencyObject sender, ProcessNewValueEventArgs e)
        {
            if (DataContext is ICanAddResources screen)
            {
                Coroutine.BeginExecute(screen.InitiateAddResource(e).GetEnumerator());
            }
        }

        /// <summary>
        /// Marshalled so any thread can discard the pending row edit.
        /// </summary>
        public void CancelEditing()
        {
            Execute.OnUIThread(() => CostEstimateLines.View.CancelRowEdit());
        }

        /// <summary>
        /// The grid's open edit goes into the estimate first (e.g. before Finish or Check saves it).
        /// </summary>
        public void Handle(CommitGridEditClientRequest message)
        {
            Grid.View.CommitEditing();
            message.IsHandled = true;
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }
    }
}
