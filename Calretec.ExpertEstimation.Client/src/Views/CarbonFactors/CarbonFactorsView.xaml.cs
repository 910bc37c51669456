/*
 * Code-behind for the carbon factors grid that handles event aggregator requests to commit or
 * cancel grid edits and to copy the selected cells, including group rows, to the clipboard. On
 * load it focuses the grid and attaches a text-column grouping helper built from the
 * CarbonFactorsViewModel's items. On unload it detaches the helper, so the helper lives only while
 * the view is loaded. A restored layout and a factor update that changes groupings both call the
 * helper's OnLayoutRestored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Helpers;
using Calretec.ExpertEstimation.Client.ViewModels.CarbonFactors;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CarbonFactors;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CarbonFactors
{
    public partial class CarbonFactorsView :
        UserControl,
        ICanCancelEditing,
        IHaveAGrid,
        IHaveLockScope,
        IHandle<CommitGridEditClientRequest>,
        IHandle<CancelEditClientMessage>,
        IHandle<CopySelectedCellsToClipboardClientRequest>,
        IHandle<LayoutRestoredClientMessage>,
        IHandle<CarbonFactorsUpdatedClientMessage>
    {
        public CarbonFactorsView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private GroupByTextColumn<CarbonFactorViewModel> _grouping;

        private void AttachGroupingHelper()
        {
            // The guard keeps repeated Loaded events from attaching a second helper. If
            // DataContext is not the view model yet, no helper is made, and a later load can try
            // again.
            if (_grouping != null) return;
            if (!(DataContext is CarbonFactorsViewModel vm)) return;

            _grouping = new GroupByTextColumn<CarbonFactorViewModel>(CarbonFactorItems, nameof(CarbonFactorViewModel.Grouping), vm.Items);
            _grouping.Attach();
        }

        private void DetachGroupingHelper()
        {
            _grouping?.Detach();
            // Clearing the field lets the next load build a fresh helper.
            _grouping = null;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            Grid.Focus();

            AttachGroupingHelper();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            DetachGroupingHelper();
        }

        public void Handle(LayoutRestoredClientMessage message)
        {
            _grouping?.OnLayoutRestored();
        }

        public ZoomableGridControl Grid => CarbonFactorItems;

        public void CancelEditing()
        {
            // Runs through Execute.OnUIThread so the row edit is cancelled on the UI thread,
            // whatever thread the caller is on.
            Execute.OnUIThread(() => CarbonFactorItems.View.CancelRowEdit());
        }

        public void Handle(CommitGridEditClientRequest message)
        {
            Grid.View.CommitEditing();
            message.IsHandled = true;
        }

        public void Handle(CancelEditClientMessage message)
        {
            CancelEditing();
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboardIncludingGroups();
        }

        public void Handle(CarbonFactorsUpdatedClientMessage message)
        {
            // Other updates leave the grouping as it is; with no helper attached, nothing happens.
            if (message.FactorGroupingsChanged)
            {
                _grouping?.OnLayoutRestored();
            }
        }
    }
}
