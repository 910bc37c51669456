using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Extensions;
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
    public partial class CostEstimateView : ICanCancelEditing, IHaveLockScope, IHandle<CopySelectedCellsToClipboardClientRequest>, IHaveAGrid
    {
        public CostEstimateView()
        {
            InitializeComponent();
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public ZoomableGridControl Grid => CostEstimateLines;

        /// <summary>
        /// Marshalled so any thread can discard the pending row edit.
        /// </summary>
        public void CancelEditing()
        {
            Execute.OnUIThread(() => CostEstimateLines.View.CancelRowEdit());
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }
    }
}
