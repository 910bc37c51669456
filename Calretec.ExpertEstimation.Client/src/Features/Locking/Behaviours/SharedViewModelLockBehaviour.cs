using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.Locking.Behaviours
{
    /// <summary>
    /// The lock behaviour of a screen whose record lock other views of its lock scope share (the
    /// cost estimates): closing one of them keeps the lock while another view of the scope shows
    /// the same record or a screen opened from it edits it, and the behaviour can move to another
    /// screen.
    /// </summary>
    public class SharedViewModelLockBehaviour : ViewModelLockBehaviour, ISharedViewModelLockBehaviour
    {
        private readonly IClientEventBroker _clientEventBroker;

        public SharedViewModelLockBehaviour(ILockManager lockManager, IConnectedClientManager connectedClientManager, IClientEventBroker clientEventBroker)
            : base(lockManager, connectedClientManager, clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Asks the server only, without refusing first on this client's own list of locks.
        /// </summary>
        public bool ForceLock()
        {
            return Lock(false);
        }

        /// <summary>
        /// Moves the behaviour to another screen; a lock held for another scope or record is given
        /// back at the next Lock.
        /// </summary>
        public void ReAttach(ViewModel viewModel)
        {
            Attach(viewModel);
        }

        /// <summary>
        /// The lock stays while another screen of this client shares it (IsLockShared): an estimate
        /// closed, or moved to another item, while its defines are edited leaves the item's lock to
        /// them, and the last of them gives it back.
        /// </summary>
        public override void UnlockFromClose()
        {
            if (ViewModel != null && IsLockShared(_clientEventBroker, ViewModel, LockRecordId, ViewModel.LockScope))
            {
                ForgetLock();
                return;
            }

            base.UnlockFromClose();
        }
    }
}
