/*
 * Code-behind for the calculation sheet grid control, linking grid events and client messages to
 * the grid and its view model. When loaded, it moves focus to the grid. Editor show and hide
 * events are passed to a CalculationSheetViewModel when that is the DataContext. Incoming messages
 * commit edits or supply clipboard contents. They also rebuild total summaries after a sheet
 * change and reload data after a labour calculation completes. CancelEditing discards the current
 * row edit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.ResourceCalculationSheets
{
    public partial class CalculationSheetView : UserControl,
        ICanCancelEditing,
        IHaveAGrid,
        IHaveLockScope,
        IHandle<CommitGridEditClientRequest>,
        IHandle<ResourceCalculationSheetChangedClientMessage>,
        IHandle<CopySelectedCellsToClipboardClientRequest>,
        IHandle<LabourResourceCalculationSheetCalculationCompletedClientMessage>
    {
        public CalculationSheetView()
        {
            InitializeComponent();
            // Focus is set after loading, since a WPF element not yet in the visual tree cannot
            // receive keyboard focus.
            Loaded += CalculationSheetLoaded;
        }

        public ZoomableGridControl Grid => CalculationSheetLines;

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private void CalculationSheetLoaded(object sender, RoutedEventArgs e)
        {
            CalculationSheetGrid.Focus();
        }

        /// <summary>
        /// Null when DataContext is not a CalculationSheetViewModel, and then the two editor
        /// handlers below do nothing.
        /// </summary>
        private CalculationSheetViewModel ViewModel => DataContext as CalculationSheetViewModel;

        /// <summary>
        /// Wired from XAML; it hands the event args to the view model before the cell editor opens.
        /// </summary>
        private void CalculationSheetGrid_OnShowingEditor(object sender, ShowingEditorEventArgs e) => ViewModel?.BeginningEdit(e);

        /// <summary>
        /// Reports the finished cell edit to the view model once the editor closes.
        /// </summary>
        private void CalculationSheetGrid_OnHiddenEditor(object sender, EditorEventArgs e) => ViewModel?.CellEditEnded(e);

        public void CancelEditing()
        {
            // Marshalled to the UI thread because callers may run on another thread, and the grid
            // view must be touched on the thread that owns it.
            Execute.OnUIThread(() => CalculationSheetLines.View.CancelRowEdit());
        }

        public void Handle(CommitGridEditClientRequest message)
        {
            Grid.View.CommitEditing();
            message.IsHandled = true;
        }

        public void Handle(ResourceCalculationSheetChangedClientMessage clientMessage)
        {
            // Recomputes the total summary values so they reflect the changed sheet.
            CalculationSheetLines.UpdateTotalSummary();
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        public void Handle(LabourResourceCalculationSheetCalculationCompletedClientMessage message)
        {
            // Reloads the grid data so results from the finished labour calculation are displayed.
            CalculationSheetLines.RefreshData();
        }
    }
}
