using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Exceptions;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;

namespace Calretec.ExpertEstimation.Client.Features.Locking.Behaviours
{
    /// <summary>
    /// Locks the record of the attached screen (its LockRecordId) under the screen's lock scope
    /// (or its parent's, see LockScope) through the client's lock manager, gives back only the
    /// lock it took (or the scope's lock left to it, see ReleaseSharedLock), and shows on the
    /// screen who holds the record when another screen or client has it.
    /// </summary>
    public class ViewModelLockBehaviour : IViewModelLockBehaviour
    {
        private readonly ILockManager _lockManager;
        private readonly IConnectedClientManager _connectedClientManager;
        private readonly IClientEventBroker _clientEventBroker;
        private LockDto _heldLock;

        public ViewModelLockBehaviour(ILockManager lockManager, IConnectedClientManager connectedClientManager, IClientEventBroker clientEventBroker)
        {
            _lockManager = lockManager;
            _connectedClientManager = connectedClientManager;
            _clientEventBroker = clientEventBroker;
        }

        protected ViewModel ViewModel { get; private set; }

        /// <summary>
        /// The record the screen locks: the one of its own IHaveALockRecordId where it declares
        /// one, else the base screen's.
        /// </summary>
        protected Guid LockRecordId => ViewModel is IHaveALockRecordId withRecordId ? withRecordId.LockRecordId : ViewModel?.LockRecordId ?? Guid.Empty;

        /// <summary>
        /// The scope the record is locked in: the screen's own, or its parent's for a screen opened
        /// from the one that holds the record (IHaveAParentLockScope), whose lock it then shares.
        /// </summary>
        private Guid LockScope => ViewModel is IHaveAParentLockScope { ParentLockScope: var parent } && parent != Guid.Empty ? parent : ViewModel.LockScope;

        public virtual void Attach(ViewModel viewModel)
        {
            ViewModel = viewModel;
            Refresh();
        }

        /// <summary>
        /// True when the screen's record is locked in its scope (now or already); false, with the
        /// holder shown on the screen, when another screen of this client or another client holds it.
        /// </summary>
        public bool Lock()
        {
            return Lock(true);
        }

        /// <summary>
        /// Without the local check only the server decides (the local list may be out of date).
        /// </summary>
        protected bool Lock(bool checkLocalLocks)
        {
            if (ViewModel == null)
            {
                throw new InvalidOperationException("The lock behaviour is not attached to a screen.");
            }

            var recordId = LockRecordId;
            if (recordId == Guid.Empty)
            {
                throw new NoRecordIdsToLockException();
            }

            if (_heldLock != null)
            {
                if (_heldLock.RecordId == recordId && _heldLock.LockScope == LockScope)
                {
                    return true;
                }

                // The screen moved to another record (or scope): the old lock goes back first.
                Unlock();
            }

            var localLock = checkLocalLocks ? _lockManager.CheckLocalLocks(recordId, LockScope) : null;
            if (localLock != null)
            {
                ShowLock(localLock);
                return false;
            }

            var result = _lockManager.Acquire(new[] { recordId }, LockScope);
            var otherLock = result?.ExistingOutOfScopeLocks?.FirstOrDefault(l => l.RecordId == recordId);
            if (result == null || otherLock != null)
            {
                ShowLock(otherLock);
                return false;
            }

            // A record already locked in this scope (by another part of the screen) is not taken
            // again, so it is not given back by Unlock either.
            _heldLock = result.NewlyAcquiredLocks?.FirstOrDefault(l => l.RecordId == recordId);
            ShowLock(null);
            return true;
        }

        public void Unlock()
        {
            var heldLock = _heldLock;
            if (heldLock == null)
            {
                // A lock of the scope left to this screen (the estimate's, back on its item after
                // Next and Previous while its defines were edited) goes back unless shared.
                if (ViewModel != null)
                {
                    ReleaseSharedLock(_lockManager, _clientEventBroker, ViewModel, LockRecordId, LockScope);
                }

                return;
            }

            _heldLock = null;
            _lockManager.Release(heldLock);
        }

        /// <summary>
        /// The lock stays, given back by the screens that share it (see ReleaseSharedLock).
        /// </summary>
        protected void ForgetLock()
        {
            _heldLock = null;
        }

        /// <summary>
        /// True while another screen of this client shares the record's lock in the scope: a screen
        /// of the scope showing the record, or a screen opened from the scope's screen editing the
        /// record under its lock (IHaveAParentLockScope: the estimate's defines).
        /// </summary>
        public static bool IsLockShared(IClientEventBroker clientEventBroker, object sender, Guid recordId, Guid lockScope)
        {
            return clientEventBroker.PublishClientRequest(new AnySharedViewsWithLockScopeAndLockRecordIdClientRequest(sender, recordId, lockScope), false)
                   || clientEventBroker.PublishClientRequest(new AnySharedSubItemClientRequest(sender, recordId, lockScope), false);
        }

        /// <summary>
        /// A screen that edited the record under a lock it did not take stops: the record's lock in
        /// the scope goes back when no other screen of this client shares it (the parent closed
        /// first and left it to the screens editing under it, or they closed first and left it to
        /// the parent).
        /// </summary>
        public static void ReleaseSharedLock(ILockManager lockManager, IClientEventBroker clientEventBroker, object sender, Guid recordId, Guid lockScope)
        {
            if (!IsLockShared(clientEventBroker, sender, recordId, lockScope))
            {
                lockManager.Release(lockManager.AllLocks.Where(l => l.RecordId == recordId && l.LockScope == lockScope).ToArray());
            }
        }

        /// <summary>
        /// The screen is closing: its lock goes back, and a server that can't be reached any more
        /// does not stop the close.
        /// </summary>
        public virtual void UnlockFromClose()
        {
            try
            {
                Unlock();
            }
            catch (Exception e)
            {
                Log.Warning(e, "Releasing the lock of {Screen} on close failed", ViewModel?.GetType().Name);
            }
        }

        /// <summary>
        /// Shows whether another screen of this client or another client holds the screen's record
        /// (as this client last heard from the server) and who. A lock the server no longer lists
        /// (lost while the client was offline) is no longer held, so the next Lock takes it again.
        /// </summary>
        public void Refresh()
        {
            if (ViewModel == null || LockRecordId == Guid.Empty)
            {
                return;
            }

            if (_heldLock != null && _lockManager.AllLocks.All(l => l.Id != _heldLock.Id))
            {
                _heldLock = null;
            }

            ShowLock(_heldLock != null ? null : _lockManager.CheckLocalLocks(LockRecordId, LockScope));
        }

        /// <summary>
        /// Shows the lock of another holder on the screen ("[machine] user"), or none; the ribbon
        /// of the screen's scope hears whether the record is locked.
        /// </summary>
        private void ShowLock(LockDto otherLock)
        {
            string lockedBy = null;
            if (otherLock != null)
            {
                var client = _connectedClientManager.GetClient(otherLock.ClientId);
                lockedBy = $"[{client?.Machine ?? "Unknown Machine"}] {client?.UserName ?? "Unknown User"}";
            }

            var isLocked = otherLock != null;
            if (ViewModel is ICanBeLocked canBeLocked)
            {
                canBeLocked.SetIsLocked(isLocked);
                canBeLocked.SetLockedBy(lockedBy);
            }
            else
            {
                ViewModel.SetLockedBy(lockedBy);
            }

            _clientEventBroker.PublishClientMessage(new IsLockedChangedClientMessage(ViewModel.LockScope, isLocked));
        }
    }
}
