/*
 * Code-behind for the calculation sheet grid: it forwards grid editor events and the add-line
 * button to the CalculationSheetViewModel. It answers aggregator messages by committing edits,
 * refreshing totals and supplying selected cells for the clipboard. AddLineClick and the
 * initial-line message handler share the _awaitingLineInsertion flag, so focus moves to the new
 * line only when the user asked for it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Metrics.CalculationSheet
{
    public partial class CalculationSheetView : UserControl,
                                                ICanCancelEditing,
                                                IHaveAGrid,
                                                IHaveLockScope,
                                                IHandle<CommitGridEditClientRequest>,
                                                IHandle<MetricCalculationSheetChangedClientMessage>,
                                                IHandle<CopySelectedCellsToClipboardClientRequest>,
                                                IHandle<InitialMetricCalculationSheetLineAddedClientMessage>

    {
        public CalculationSheetView()
        {
            InitializeComponent();

            // Left attached, so the grid regains focus on every load, not only the first.
            Loaded += CalculationSheetLoaded;
        }
        
        public ZoomableGridControl Grid => CalculationSheetLines;

        #region Implementation of IHaveLockScope

        /// <summary>
        /// Guid.Empty until SetLockScope assigns it; nothing else in this view reads it.
        /// </summary>
        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        #endregion

        private void CalculationSheetLoaded(object sender, RoutedEventArgs e)
        {
            CalculationSheetGrid.Focus();
        }

        #region Implementation of ICanCancelEditing

        public void CancelEditing()
        {
            // Marshalled through Execute.OnUIThread so callers on other threads can cancel the
            // current row edit.
            Execute.OnUIThread(() => { CalculationSheetLines.View.CancelRowEdit(); });
        }

        #endregion

        /// <summary>
        /// True only between an add-line click and the next initial-line message; a message
        /// arriving without a click leaves focus alone.
        /// </summary>
        private bool _awaitingLineInsertion = false;

        #region Implementation of IHandle<in InitialMetricCalculationSheetLineAddedClientMessage>

        public void Handle(InitialMetricCalculationSheetLineAddedClientMessage clientMessage)
        {
            // set focus to grid if user explicitly requested new Calculation Sheet line
            if (_awaitingLineInsertion)
            {
                CalculationSheetGrid.Focus();

                CalculationSheetGrid.DataControl.CurrentColumn = CalculationSheetLines.Columns["Description"];
                CalculationSheetGrid.FocusedRowHandle = 0;

                // Cleared so that later initial-line messages, not tied to a click, do not steal
                // focus.
                _awaitingLineInsertion = false;
            }
        }

        #endregion

        #region Implementation of IHandle<in CommitGridEditClientRequest>

        public void Handle(CommitGridEditClientRequest message)
        {
            Grid.View.CommitEditing();
            message.IsHandled = true;
        }

        #endregion

        #region Implementation of IHandle<in MetricCalculationSheetChangedClientMessage>

        public void Handle(MetricCalculationSheetChangedClientMessage clientMessage)
        {
            // Recomputes the grid's total summary so the totals reflect the changed sheet.
            CalculationSheetLines.UpdateTotalSummary();
        }

        #endregion

        #region Implementation of IHandle<in CopySelectedCellsToClipboardClientRequest>

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            // The selected cells are rendered by the GetSelectedContentsForClipboard extension;
            // this view only passes the result back on the request.
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        #endregion

        #region Button Click Handler

        /// <summary>
        /// If the DataContext is not a CalculationSheetViewModel, the flag is still set and stays
        /// set, so a later initial-line message would move focus.
        /// </summary>
        private void AddLineClick(object sender, RoutedEventArgs e)
        {
            // Records the request and has the sheet add its first line. Focus moves when
            // InitialMetricCalculationSheetLineAddedClientMessage arrives.
            _awaitingLineInsertion = true;
            (DataContext as Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.CalculationSheetViewModel)?.AddInitialLine();
        }

        #endregion

        /// <summary>
        /// Null whenever the DataContext is some other type, which turns both editor-event forwards
        /// below into no-ops.
        /// </summary>
        private Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.CalculationSheetViewModel ViewModel =>
            DataContext as Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.CalculationSheetViewModel;

        private void CalculationSheetGrid_OnShowingEditor(object sender, DevExpress.Xpf.Grid.ShowingEditorEventArgs e) => ViewModel?.BeginningEdit(e);

        private void CalculationSheetGrid_OnHiddenEditor(object sender, DevExpress.Xpf.Grid.EditorEventArgs e) => ViewModel?.CellEditEnded(e);

        /// <summary>
        /// Casts sender directly, so it must be attached only to FrameworkElements; it focuses the
        /// button each time it becomes visible and does nothing when it is hidden.
        /// </summary>
        private void GettingStartedAddButton_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var button = (FrameworkElement) sender;

            if (button.IsVisible)
            {
                button.Focus();
            }
        }
    }
}
