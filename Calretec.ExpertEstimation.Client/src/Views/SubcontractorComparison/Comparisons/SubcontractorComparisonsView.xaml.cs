/*
 * Code-behind for the subcontractor comparisons grid: it answers clipboard copy requests with the
 * grid's selected cells, cancels row edits on the UI thread and keeps a lock scope.
 */
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using System;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.Comparisons
{
    public partial class SubcontractorComparisonsView : UserControl, IHaveLockScope, ICanCancelEditing, IHaveAGrid, IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        public SubcontractorComparisonsView()
        {
            InitializeComponent();
            // Each time the view loads, the lock scope is copied from the DataContext and replaces
            // any value set earlier through SetLockScope; a DataContext that does not implement
            // IHaveLockScope makes the cast throw.
            Loaded += (sender, args) => { LockScope = ((IHaveLockScope)DataContext).LockScope; };
        }

        public void CancelEditing()
        {
            Execute.OnUIThread(() => Grid.View.CancelRowEdit());
        }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public ZoomableGridControl Grid { get { return (ZoomableGridControl)ComparisonsGrid; } }

        public

            Guid LockScope { get; private set; }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            // Marks the request as handled and fills it from the grid's current selection.
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }
    }
}
