using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.Locking.Behaviours
{
    /// <summary>
    /// The lock behaviour of a screen whose record lock other views of its lock scope share (the
    /// cost estimates): closing one of them keeps the lock while another view of the scope shows
    /// the same record, and the behaviour can move to another screen.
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

        public override void UnlockFromClose()
        {
            if (ViewModel != null)
            {
                var request = new AnySharedViewsWithLockScopeAndLockRecordIdClientRequest(ViewModel, LockRecordId, ViewModel.LockScope);
                _clientEventBroker.PublishClientRequest(request, false);
                if (request.HasThisLockscopeAndLockRecordId)
                {
                    return;
                }
            }

            base.UnlockFromClose();
        }
    }
}
