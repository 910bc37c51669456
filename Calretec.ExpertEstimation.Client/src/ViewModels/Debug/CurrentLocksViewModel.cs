/*
 * Lists each lock from ILockManager.AllLocks together with the client holding it, rebuilding the
 * list on PopulateData and on each LocksChangedClientMessage. Each lock becomes a CurrentLockItem,
 * which shows "Unknown" user and machine when GetClient returns no client for its ClientId.
 */
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Debug
{
    /// <summary>
    /// Debug screen listing the record locks this client knows of (ILockManager.AllLocks), each with
    /// the user and machine of the client holding it; it reads them again whenever locks change.
    /// </summary>
    [ViewId(ViewIdReference.CurrentLocksViewId)]
    public class CurrentLocksViewModel : ViewModel, IAmASingleInstance, IHandle<LocksChangedClientMessage>
    {
        private readonly ILockManager _lockManager;
        private readonly IConnectedClientManager _connectedClientManager;

        public CurrentLocksViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ILockManager lockManager, IConnectedClientManager connectedClientManager)
            : base(clientEventBroker, securityProvider)
        {
            _lockManager = lockManager;
            _connectedClientManager = connectedClientManager;
            DisplayName = "Current Locks";
        }

        public BindableCollection<CurrentLockItem> Locks { get; } = new BindableCollection<CurrentLockItem>();

        public override void PopulateData()
        {
            Reload();
            IsReady = true;
        }

        public void Reload()
        {
            // Rows are grouped by holding client and then by lock scope, so client 2's locks all
            // come after client 1's whatever order AllLocks gives. The array is built before Clear
            // so the old rows go only once the new ones are ready.
            var items = _lockManager.AllLocks
                .Select(l => new CurrentLockItem(l, _connectedClientManager.GetClient(l.ClientId)))
                .OrderBy(i => i.ClientId)
                .ThenBy(i => i.LockScope)
                .ToArray();
            Locks.Clear();
            Locks.AddRange(items);
        }

        /// <summary>
        /// Each lock change rebuilds the whole list instead of applying the change, so the
        /// message's content is never read.
        /// </summary>
        public void Handle(LocksChangedClientMessage message)
        {
            Reload();
        }
    }
}
