/*
 * Code-behind for a grid-hosting user control that answers two client requests by acting on its
 * grid. One request commits any pending cell edit. The other fills the request with the grid's
 * selected cells in clipboard formats. Each handler marks its request as handled. It also keeps a
 * lock scope GUID that outside code assigns through SetLockScope.
 */
using System;
using System.Windows.Controls;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.ResourceCalculationSheetPenaltyRates
{
    public partial class PenaltyRateClassificationsView : UserControl,
        IHaveLockScope,
        IHaveAGrid,
        IHandle<CommitGridEditClientRequest>,
        IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        public PenaltyRateClassificationsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays Guid.Empty until SetLockScope is called, and only this class can assign it.
        /// </summary>
        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public void Handle(CommitGridEditClientRequest message)
        {
            Grid.View.CommitEditing();
            // Flags the request so the sender can tell that this view processed it.
            message.IsHandled = true;
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            // The request object carries the result back to its sender, so the caller reads
            // ClipboardFormats from the message after publishing it.
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        /// <summary>
        /// Exposes the XAML-named grid through IHaveAGrid so the handlers and outside callers all
        /// work on the same control.
        /// </summary>
        public ZoomableGridControl Grid => PenaltyRateClassifications;
    }
}
