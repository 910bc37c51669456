using System;
using System.Windows.Controls;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Views.MatrixAttributes
{
    /// <summary>
    /// The attributes of a matrix, one row each.
    /// </summary>
    public partial class MatrixAttributesView : UserControl, IHaveLockScope, IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        public MatrixAttributesView() => InitializeComponent();

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        /// <summary>
        /// Answers the screen's Copy with the grid's selected cells.
        /// </summary>
        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = ItemsGrid.GetSelectedContentsForClipboardIncludingGroups();
        }
    }
}
