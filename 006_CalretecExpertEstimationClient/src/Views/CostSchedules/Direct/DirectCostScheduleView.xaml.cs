using System;
using System.Windows.Controls;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CostSchedules.Direct
{
    /// <summary>
    /// The direct cost schedule's grid. It gives the screen's clipboard copy the selected cells.
    /// </summary>
    public partial class DirectCostScheduleView : UserControl, IHaveAGrid, IHaveLockScope,
        IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        public DirectCostScheduleView()
        {
            InitializeComponent();
        }

        public ZoomableGridControl Grid => CostScheduleItems;

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }
    }
}
