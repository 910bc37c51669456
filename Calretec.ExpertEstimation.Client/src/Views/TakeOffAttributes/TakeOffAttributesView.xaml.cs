/*
 * Code-behind for a grid view that answers messages received through Caliburn.Micro's IHandle
 * interface. Commit requests finish the grid's open edit, copy requests fill the message with the
 * grid's selected content for the clipboard, and sort-order messages reload the grid data. Both
 * requests are flagged IsHandled so the sender knows a view took them. The lock scope is a Guid
 * set from outside through SetLockScope and read back through the property.
 */
using System;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.TakeOffAttributes
{
    /// <summary>
    /// Interaction logic for TakeOffAttributesView.xaml
    /// </summary>
    public partial class TakeOffAttributesView : IHaveLockScope, IHandle<CommitGridEditClientRequest>, IHaveAGrid, IHandle<CopySelectedCellsToClipboardClientRequest>
      , IHandle<SortOrderChangedClientMessage>
    {
        public TakeOffAttributesView()
        {
            InitializeComponent();
        }

        public Guid LockScope
        {
            get;
            private set;
        }
        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }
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

        public void Handle(SortOrderChangedClientMessage message)
        {
            Grid.RefreshData();
        }

        /// <summary>
        /// Exposes the XAML-declared TakeOffAttributes grid as Grid; the handlers above all work
        /// through this property.
        /// </summary>
        public ZoomableGridControl Grid => TakeOffAttributes;
    }
}
