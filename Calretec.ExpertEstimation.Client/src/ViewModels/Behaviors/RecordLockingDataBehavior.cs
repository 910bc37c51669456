/*
 * Editing behavior backed by a lock manager. Beginning an edit acquires locks for the consumer's
 * lock scope, keeps the newly acquired locks, and marks as in edit only the requested ids that a
 * held lock covers. Locks are released per id, all at once on EndEdit, or on dispose. While any
 * lock is held, refreshes are skipped unless the last begin or release call asked for a forced
 * refresh. The queued ids then wait until EndEdit empties the lock list and FinishEdit re-signals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Client.ViewModels.Behaviors
{
    public class RecordLockingDataBehavior : BaseDataBehavior
    {
        private readonly ILockManager _lockManager;
        private readonly List<LockDto> _currentLocks = new();
        /// <summary>
        /// Overwritten by every TryBeginEditing and TryReleaseLocks call; when true, Refresh runs
        /// even while locks are held.
        /// </summary>
        private bool _forceRefresh;
        
        public RecordLockingDataBehavior(IDataBehaviorConsumer consumer, ILockManager lockManager) : base(consumer)
        {
            _lockManager = lockManager;
        }

        protected override void Refresh()
        {
            // For example, with one lock held and no forced refresh, SignalRefreshRequired only
            // queues the ids.
            if (_forceRefresh || !_currentLocks.Any())
                base.Refresh();
        }

        public override bool TryBeginEditing(IReadOnlyCollection<Guid> ids, bool forceRefresh = false)
        {
            if (Updating)
                return false;

            Log.Debug("Begin Edit");

            _forceRefresh = forceRefresh;

            // Set before Acquire and not reset if nothing is acquired.
            IsCurrentlyEditing = true;

            var result = _lockManager.Acquire(ids, Consumer.LockScope);

            _currentLocks.AddRange(result.NewlyAcquiredLocks);

            // Includes locks from earlier calls, so ids that are already held also count as in
            // edit.
            var lockedItems = _currentLocks.WithoutNullElements().Select(l => l.RecordId).ToArray();

            // ReSharper disable once PossibleMultipleEnumeration
            var intersection = ids.Intersect(lockedItems).ToArray();
            // Only requested ids that a held lock covers enter the edit set; a request for A and B
            // with a lock only on A adds A.
            CurrentIdsInEdit.AddRange(intersection);

            // True only if this call acquired at least one new lock, even when all requested ids
            // were already held.
            return result.NewlyAcquiredLocks.Any();
        }

        public override bool HasLock(Guid recordId)
        {
            return _currentLocks.Any(i => i.RecordId == recordId);
        }

        public override void TryReleaseLocks(IReadOnlyCollection<Guid> ids, bool forceRefresh = false)
        {
            if (Updating)
                return;

            Log.Debug("Try Release Locks");

            _forceRefresh = forceRefresh;

            // Leaves CurrentIdsInEdit and IsCurrentlyEditing unchanged; only EndEdit clears them.
            var locksToRelease = _currentLocks.Where(i => ids.Contains(i.RecordId)).ToArray();

            _currentLocks.RemoveRange(locksToRelease);

            _lockManager.Release(locksToRelease);
        }

        public override void EndEdit()
        {
            Log.Debug("End Edit");

            ReleaseAllLocks();

            FinishEdit();
        }

        private void ReleaseAllLocks()
        {
            // The copy is taken before Clear, so the lock manager still receives the locks after
            // the list is emptied.
            var locksToRelease = _currentLocks.ToArray();

            if (locksToRelease.None())
                return;

            _currentLocks.Clear();

            TaskHelpers.RunAndCatchExceptions(() => _lockManager.Release(locksToRelease));
        }

        /// <summary>
        /// Releases locks without calling FinishEdit, so disposing signals no refresh.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ReleaseAllLocks();

            base.Dispose(disposing);
        }
    }
}
