/*
 * Code-behind for the take-off sets grid. It sends editor, double-click, Enter key and clipboard
 * events to the view model and runs any result sequences those calls return as Caliburn.Micro
 * coroutines. It also lets any thread cancel a pending row edit, answers copy requests with the
 * selected cells and holds the lock scope. The view model is read from the data context on each
 * event, so a data context of another type makes every event handler do nothing.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.TakeOffSets
{
    /// <summary>
    ///     Interaction logic for TakeOffSetsView.xaml
    /// </summary>
    public partial class TakeOffSetsView : ICanCancelEditing, IHaveLockScope, IHandle<CopySelectedCellsToClipboardClientRequest>, IHaveAGrid
    {
        public TakeOffSetsView()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Only SetLockScope assigns this.
        /// </summary>
        public Guid LockScope
        {
            get;
            private set;
        }
        #endregion

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        /// <summary>
        /// Marshalled so any thread can discard the pending row edit in the sets grid.
        /// </summary>
        public void CancelEditing()
        {
            Execute.OnUIThread(() =>
            {
                TakeOffSets.View.CancelRowEdit();
            });
        }

        /// <summary>
        /// Marks the request handled and hands back the selected sets cells in clipboard formats.
        /// </summary>
        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }
        public ZoomableGridControl Grid => TakeOffSets;

        private TakeOffSetsViewModel ViewModel => DataContext as TakeOffSetsViewModel;

        private void TableView_OnShowingEditor(object sender, ShowingEditorEventArgs e) => ViewModel?.BeginningEdit(e);

        private void TableView_OnHiddenEditor(object sender, EditorEventArgs e) => Run(ViewModel?.CellEditEnded(e));

        private void TableView_OnRowDoubleClick(object sender, RowDoubleClickEventArgs e) => Run(ViewModel?.GridEnterPressedOrDoubleClick(e));

        private void TakeOffSets_OnCopyingToClipboard(object sender, CopyingToClipboardEventArgs e) => Run(ViewModel?.OnCopyingToClipboard(e));

        private void TableView_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter is acted on; it triggers the same view model action as a row double
            // click. Other keys are not marked handled, so the grid still processes them.
            if (e.Key == Key.Enter)
            {
                Run(ViewModel?.GridEnterPressedOrDoubleClick(e));
            }
        }

        /// <summary>
        /// Receives null when the handler returns nothing, or when the null-conditional call found
        /// no view model; in both cases nothing starts. Otherwise the sequence runs as a coroutine.
        /// </summary>
        private static void Run(System.Collections.Generic.IEnumerable<IResult> results)
        {
            if (results != null)
            {
                Coroutine.BeginExecute(results.GetEnumerator());
            }
        }
    }
}
