using System;
using Caliburn.Micro;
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
    }
}
