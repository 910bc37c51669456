/*
 * Code-behind for a grid view that answers event-aggregator requests: it commits a pending cell
 * edit, hands back the selected cells in clipboard formats, and reloads grid data when the sort
 * order changes. The lock scope is stored when set from outside and read back through
 * IHaveLockScope. The grid takes keyboard focus on the first Loaded event only.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using System;
using System.Windows;

namespace Calretec.ExpertEstimation.Client.Views.MatrixDefines
{
    public partial class MatrixDefinesView : IHaveLockScope, IHaveAGrid,
                                             IHandle<CommitGridEditClientRequest>,
                                             IHandle<CopySelectedCellsToClipboardClientRequest>,
                                             IHandle<SortOrderChangedClientMessage>
    {
        public MatrixDefinesView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            Grid.Focus();
            // WPF can raise Loaded more than once, so unsubscribing keeps later loads from pulling
            // focus back to the grid.
            Loaded -= OnLoaded;
        }

        #region IHaveLockScope

        public Guid LockScope { get; private set; }

        #endregion

        public void Handle(CommitGridEditClientRequest message)
        {
            DefinesGrid.View.CommitEditing();
            // Flags the request so the sender can see that a view dealt with it.
            message.IsHandled = true;
        }

        public ZoomableGridControl Grid => DefinesGrid;

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        public void Handle(SortOrderChangedClientMessage message)
        {
            // Reloads the grid's data so its rows follow the new sort order.
            Grid.RefreshData();
        }
    }
}
