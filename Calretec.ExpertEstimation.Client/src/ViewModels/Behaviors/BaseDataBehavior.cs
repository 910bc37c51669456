/*
 * Tracks which record ids are being edited and queues ids whose data must be reloaded. Ids passed
 * to SignalRefreshRequired go into a concurrent queue, and Refresh drains that queue, removes
 * duplicates and passes the ids to the consumer's LoadDataChanges through the coroutine helper.
 * The Updating flag stops a second refresh from starting while one is running. The completion
 * callback and FinishEdit both re-signal if more ids arrived in the meantime. Derived classes
 * decide how editing begins, how locks are released and what counts as holding a lock.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Serilog;
using FL = Calretec.ExpertEstimation.ClientInfrastructure.CoroutineExtensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.Behaviors
{
    public abstract class BaseDataBehavior : IDataBehavior
    {
        /// <summary>
        /// Filled by SignalRefreshRequired and emptied by GetIdsToRefresh; being a concurrent
        /// queue, it accepts enqueues while a drain is in progress.
        /// </summary>
        private readonly ConcurrentQueue<Guid> _idsToRefresh = new();

        private IDataBehaviorConsumer _consumer;

        private bool _isCurrentlyEditing;
        private bool _updating;

        /// <summary>
        /// Ids the derived behavior has put under edit; FinishEdit clears them.
        /// </summary>
        protected readonly ISet<Guid> CurrentIdsInEdit = new HashSet<Guid>();

        protected BaseDataBehavior(IDataBehaviorConsumer consumer)
        {
            Consumer = consumer;
        }

        protected IDataBehaviorConsumer Consumer
        {
            get => _consumer;
            set
            {
                if (_consumer == value)
                    return;

                _consumer = value;
                OnPropertyChanged(nameof(Consumer));
            }
        }

        protected bool Updating
        {
            get => _updating;
            set
            {
                if (Equals(_updating, value))
                    return;

                _updating = value;
                OnPropertyChanged(nameof(Updating));
            }
        }

        public bool IsCurrentlyEditing
        {
            get => _isCurrentlyEditing;
            protected set
            {
                if (Equals(_isCurrentlyEditing, value))
                    return;

                _isCurrentlyEditing = value;
                OnPropertyChanged(nameof(IsCurrentlyEditing));
            }
        }

        /// <summary>
        /// Returns a snapshot array, so later changes to the set do not affect callers iterating
        /// it.
        /// </summary>
        public Guid[] CurrentEditingIds => !CurrentIdsInEdit.IsNullOrEmpty() ? CurrentIdsInEdit.ToArray() : Array.Empty<Guid>();

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract bool TryBeginEditing(IReadOnlyCollection<Guid> ids, bool forceRefresh = false);

        public abstract void TryReleaseLocks(IReadOnlyCollection<Guid> ids, bool forceRefresh = false);

        public virtual void SignalRefreshRequired(IReadOnlyCollection<Guid> ids)
        {
            Log.Debug("SignalRefreshRequired");

            // A null argument queues nothing and only retries the ids already queued, which is how
            // FinishEdit and the refresh callback resume pending work.
            if (ids is not null)
                foreach (var id in ids)
                    _idsToRefresh.Enqueue(id);

            Refresh();
        }

        protected virtual IEnumerable<Guid> GetIdsToRefresh()
        {
            // Dequeues lazily, so the ToArray in Refresh is what empties the queue, and ids
            // enqueued during that drain can be included.
            while (_idsToRefresh.TryDequeue(out var recordIdToRefresh))
                yield return recordIdToRefresh;
        }

        public virtual void EndEdit()
        {
            FinishEdit();
        }

        protected virtual void FinishEdit()
        {
            IsCurrentlyEditing = false;
            CurrentIdsInEdit.Clear();

            // Picks up ids that were queued while a refresh was skipped or still running.
            if (_idsToRefresh.Count > 0)
                SignalRefreshRequired(null);
        }

        protected virtual void Refresh()
        {
            // While a load is in flight, newly queued ids wait until its callback re-signals.
            if (Updating)
                return;

            Log.Debug("Refreshing");
            Updating = true;

            var idsToRefresh = GetIdsToRefresh().ToArray();

            // With nothing queued the flag is reset at once and no load is started.
            if (idsToRefresh.Length == 0)
            {
                Updating = false;
                return;
            }

            // For example, a queue of A, B, A loads A and B once each.
            var distinctToRefresh = idsToRefresh.Distinct().ToArray();

            // Updating stays true until this callback runs, and then any ids enqueued during the
            // load start the next refresh.
            FL.ExecuteCoroutine(Consumer, vm => vm.LoadDataChanges(distinctToRefresh), result =>
            {
                Updating = false;
                if (_idsToRefresh.Count > 0)
                    SignalRefreshRequired(null);
            });
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty hook for derived classes; RecordLockingDataBehavior uses it to release its locks.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public abstract bool HasLock(Guid recordId);

        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;

            if (handler is not null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
