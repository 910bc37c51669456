using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Locks.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Client.Features.Locking
{
    /// <summary>
    /// The record locks this client holds on the server, by lock scope (one scope per open
    /// screen). Locks are taken and given back through the server's lock service; the local list
    /// lets a screen see that another screen of this client is editing a record. The server's
    /// lock messages (any client's locks of the project) replace the local list with the
    /// project's current locks and tell the lock scopes concerned (LocksChangedClientMessage).
    /// </summary>
    public class LockManager : ILockManager,
        IHandle<LocksAcquiredMessage>,
        IHandle<LocksReleasedMessage>
    {
        private readonly ILockCommandService _lockCommandService;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly object _sync = new object();
        private readonly List<LockDto> _locks = new List<LockDto>();

        public LockManager(ILockCommandService lockCommandService, IClientEventBroker clientEventBroker)
        {
            _lockCommandService = lockCommandService;
            _clientEventBroker = clientEventBroker;
        }

        public ICollection<LockDto> AllLocks
        {
            get
            {
                lock (_sync)
                {
                    return _locks.ToList();
                }
            }
        }

        public LockDto[] CheckLocalLocks(IReadOnlyCollection<Guid> recordIds, Guid exceptLockScope)
        {
            var ids = new HashSet<Guid>(recordIds ?? Array.Empty<Guid>());
            lock (_sync)
            {
                return _locks.Where(l => ids.Contains(l.RecordId) && l.LockScope != exceptLockScope).ToArray();
            }
        }

        public LockDto CheckLocalLocks(Guid recordId, Guid exceptLockScope)
        {
            return CheckLocalLocks(new[] { recordId }, exceptLockScope).FirstOrDefault();
        }

        /// <summary>
        /// The lock of the record in this scope, or null when another scope or client holds it.
        /// </summary>
        public LockDto Acquire(Guid recordId, Guid lockScope)
        {
            var result = Acquire(new[] { recordId }, lockScope);
            if (result.ExistingOutOfScopeLocks.Any(l => l.RecordId == recordId))
            {
                return null;
            }

            lock (_sync)
            {
                return result.NewlyAcquiredLocks.FirstOrDefault(l => l.RecordId == recordId)
                       ?? _locks.FirstOrDefault(l => l.RecordId == recordId && l.LockScope == lockScope);
            }
        }

        public AcquireLockResultDto Acquire(IReadOnlyCollection<Guid> recordIds, Guid lockScope)
        {
            var ids = (recordIds ?? Array.Empty<Guid>()).Distinct().ToArray();
            if (ids.Length == 0)
            {
                return new AcquireLockResultDto();
            }

            var result = _lockCommandService.Acquire(new AcquireLocksRequest(ids, lockScope)).LockResult ?? new AcquireLockResultDto();
            lock (_sync)
            {
                _locks.AddRange(result.NewlyAcquiredLocks ?? Array.Empty<LockDto>());
            }

            return result;
        }

        public void Release(LockDto lockDto)
        {
            if (lockDto != null)
            {
                Release(new[] { lockDto });
            }
        }

        public void Release(IReadOnlyCollection<LockDto> locks)
        {
            var lockIds = (locks ?? Array.Empty<LockDto>()).Where(l => l != null).Select(l => l.Id).Distinct().ToArray();
            if (lockIds.Length == 0)
            {
                return;
            }

            _lockCommandService.Release(new ReleaseLocksRequest(lockIds));
            lock (_sync)
            {
                _locks.RemoveAll(l => lockIds.Contains(l.Id));
            }
        }

        public void SetLocks(IReadOnlyCollection<LockDto> locks)
        {
            lock (_sync)
            {
                _locks.Clear();
                _locks.AddRange(locks ?? Array.Empty<LockDto>());
            }
        }

        public void Handle(LocksAcquiredMessage message)
        {
            var changedScopes = (message.NewlyAcquiredLocks ?? Array.Empty<LockDto>()).Where(l => l != null).Select(l => l.LockScope);
            UpdateLocks(message.CurrentLocks, changedScopes);
        }

        public void Handle(LocksReleasedMessage message)
        {
            var releasedIds = new HashSet<Guid>(message.ReleasedLockIds ?? Array.Empty<Guid>());
            Guid[] changedScopes;
            lock (_sync)
            {
                changedScopes = _locks.Where(l => releasedIds.Contains(l.Id)).Select(l => l.LockScope).ToArray();
            }

            UpdateLocks(message.CurrentLocks, changedScopes);
        }

        /// <summary>
        /// The message's current locks become the local list; each lock scope whose locks changed
        /// is told once, after the list is replaced.
        /// </summary>
        private void UpdateLocks(LockDto[] currentLocks, IEnumerable<Guid> changedScopes)
        {
            var scopes = changedScopes.Distinct().ToArray();
            SetLocks(currentLocks?.Where(l => l != null).ToArray());
            foreach (var scope in scopes)
            {
                _clientEventBroker.PublishClientMessage(new LocksChangedClientMessage(scope));
            }
        }

        /// <summary>
        /// Locks the records in the scope, runs the request and gives back the locks it took.
        /// When another scope or client holds any of the records, nothing runs and their ids are
        /// returned.
        /// </summary>
        public IReadOnlyCollection<Guid> PerformRequestWithLocks(Action request, Guid lockScope, IReadOnlyCollection<Guid> recordIds)
        {
            var result = Acquire(recordIds, lockScope);
            var newlyAcquired = result.NewlyAcquiredLocks ?? Array.Empty<LockDto>();
            try
            {
                var rejected = (result.ExistingOutOfScopeLocks ?? Array.Empty<LockDto>()).Select(l => l.RecordId).Distinct().ToArray();
                if (rejected.Length > 0)
                {
                    return rejected;
                }

                request();
                return Array.Empty<Guid>();
            }
            finally
            {
                Release(newlyAcquired);
            }
        }
    }
}
