/*
 * Code-behind for the spreadsheet list view: it exposes its grid, holds a lock scope, opens
 * editing on double-click and handles a clipboard-copy request. The lock scope can be set directly
 * through SetLockScope, but it is taken again from the data context once the view loads.
 */
using System;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Spreadsheets
{
    public partial class SpreadsheetsView : UserControl, IHaveAGrid, IHaveLockScope, ICanCancelEditing, IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        public SpreadsheetsView()
        {
            InitializeComponent();

            Loaded += OnLoaded;
        }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs routedEventArgs)
        {
            // Overwrites any earlier SetLockScope value; the cast throws if the DataContext is
            // null or does not implement IHaveLockScope.
            LockScope = ((IHaveLockScope)DataContext).LockScope;
        }

        public Guid LockScope { get; private set; }

        public ZoomableGridControl Grid => Items;

        /// <summary>
        /// Does nothing when the DataContext is not a SpreadsheetsViewModel.
        /// </summary>
        private void Items_OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            (DataContext as Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsViewModel)?.EditSpreadsheet();
        }

        public void CancelEditing()
        {
            // Marshals to the UI thread, so callers on other threads can cancel the row edit.
            Execute.OnUIThread(() => Items.View.CancelRowEdit());
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest request)
        {
            request.IsHandled = true;
            Items.CopySelectedItemsToClipboard();
        }
    }
}
