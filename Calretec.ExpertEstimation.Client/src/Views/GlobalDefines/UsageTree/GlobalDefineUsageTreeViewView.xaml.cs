/*
 * Code-behind for the global define usage tree. It stores the lock scope it is assigned and
 * handles the expand-all and collapse-all messages by acting on TreeList.
 */
using System;
using System.Windows.Controls;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ViewSpecific;

namespace Calretec.ExpertEstimation.Client.Views.GlobalDefines.UsageTree
{
    /// <summary>
    /// The tree's expand and collapse actions act on the tree of their scope.
    /// </summary>
    public partial class GlobalDefineUsageTreeViewView : UserControl, IHaveLockScope,
        IHandle<ExpandAllClientMessage>, IHandle<CollapseAllClientMessage>
    {
        public GlobalDefineUsageTreeViewView()
        {
            InitializeComponent();
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public void Handle(ExpandAllClientMessage message)
        {
            // Dispatched to the UI thread so the tree control is changed on its own thread,
            // whichever thread delivers the message; collapse works the same way.
            Execute.OnUIThread(() => TreeList.ExpandAllNodes());
        }

        public void Handle(CollapseAllClientMessage message)
        {
            Execute.OnUIThread(() => TreeList.CollapseAllNodes());
        }
    }
}
