/*
 * Keeps a process-wide, thread-safe cache of loaded aggregates keyed by aggregate type and id, and
 * coordinates readers and writers of each cached aggregate through a per-entry lock object. Each
 * cache entry loads two instances from the session: a read copy that readers see and a write copy
 * that one unit of work at a time may modify. A writer takes the entry's write lock, marks the
 * entry dirty just before commit so readers block, and releases the lock after commit. On release
 * the committed instance becomes the read copy and a fresh clone becomes the write copy; on
 * rollback the write copy is rebuilt from the read copy. Add, Delete and Purge also change which
 * entries the cache holds.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static Calretec.ExpertEstimation.Constants.CommonConstants;
using static Calretec.ExpertEstimation.Domain.Extensions.DocumentOperations;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Nested AggregateWithLoadLock instances carry all per-aggregate state; this class only maps
    /// keys to them and wires their lock calls into unit-of-work commit callbacks.
    /// </summary>
    public class AggregateController : IAggregateController
    {
        /// <summary>
        /// One entry per (aggregate type, id); the same id under two types gives two independent
        /// entries, each with its own locks and copies.
        /// </summary>
        readonly ConcurrentDictionary<AggregateKey, AggregateWithLoadLock> _cachedAggregates = new ConcurrentDictionary<AggregateKey, AggregateWithLoadLock>();

        /// <summary>
        /// Blocks until the entry's read copy is loaded and no commit is in progress on it. With
        /// doNotCache, an id that is not already cached is loaded into a throwaway entry that never
        /// enters the dictionary.
        /// </summary>
        public TAggregate GetForRead<TAggregate>(Guid id, ISession session, bool doNotCache = false)
            where TAggregate : Aggregate
        {
            Log.Verbose("[AC] {aggregateId}/{aggregateType:l} - GetForRead - {cachedAggregateCount} Cached Aggregates", id, typeof(TAggregate).Name, _cachedAggregates.Count);
            // ReadAggregate is typed as the base Aggregate, so the cast relies on the key's type
            // matching TAggregate, which GetAggregateWithLock guarantees for entries it creates.
            return (TAggregate)GetAggregateWithLock<TAggregate>(id, session, doNotCache).ReadAggregate;
        }

        public TAggregate GetForWrite<TAggregate>(Guid id, IUnitOfWork unitOfWork, ISession session)
            where TAggregate : Aggregate
        {

            Log.Verbose("[AC] {aggregateId}/{aggregateType} - [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] - GetForWrite - {cachedAggregateCount} Cached Aggregates", new object[] { id, typeof(TAggregate).Name, unitOfWork.Id, unitOfWork.CorrelationId, _cachedAggregates.Count });

            // A cache miss loads the aggregate synchronously here, before any write lock is
            // requested.
            AggregateWithLoadLock aggregateLock = GetAggregateWithLock<TAggregate>(id, session);
            // Blocks while another unit of work holds this entry; the same unit of work calling
            // again only increases a hold count, so each GetForWrite must be matched by one
            // release.
            aggregateLock.RequestWriteLock(unitOfWork);

            Log.Verbose("[AC] {aggregateId}/{aggregateType} - [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] - GetForWrite - WriteLockObtained", new object[] { id, typeof(TAggregate).Name, unitOfWork.Id, unitOfWork.CorrelationId });

            // For a calculation unit of work this is a private clone, so its edits never touch the
            // shared write copy; otherwise it is the shared write copy itself. It is null when the
            // store had no such aggregate.
            TAggregate aggregate = aggregateLock.GetModifiableAggregate<TAggregate>();
            if (aggregate != null)
            {
                unitOfWork.Update(aggregate);
            }

            if (unitOfWork is ICommittable committable)
            {
                // Readers are blocked from this point until the after-commit release sets the read
                // lock again, so no reader sees the aggregate mid-commit.
                committable.AddActionBeforeCommit(() => aggregateLock.MarkAsDirty());

                // Runs on both commit and rollback; dirtyShardIds is handed to the cloner that
                // rebuilds the write copy.
                committable.AddActionAfterCommit((bool wasCommitted, ISet<Guid> dirtyShardIds) =>
                {
                    aggregateLock.ReleaseWriteLock(
                        wasCommitted,
                        aggregate,
                        (TAggregate source, TAggregate original) => AggregateCloner.CloneAggregate(source, original, dirtyShardIds));
                    Log.Verbose("[AC] {aggregateId}/{aggregateType} - [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] - GetForWrite-WriteLockReleased", id, typeof(TAggregate).Name, unitOfWork.Id, unitOfWork.CorrelationId);
                });
            }

            // May be null; callers such as Delete treat null as not found.
            return aggregate;
        }

        public void Add<TAggregate>(TAggregate aggregate, IUnitOfWork unitOfWork, ISession session)
            where TAggregate : Aggregate
        {
            Log.Verbose("[AC] {aggregateId}/{aggregateType} - [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] - Add", aggregate.Id, typeof(TAggregate).Name, unitOfWork.Id, unitOfWork.CorrelationId);

            // This constructor starts with the write lock already held by unitOfWork (hold count
            // 1) and uses the new object as both read and write copy until the commit callback
            // separates them.
            AggregateWithLoadLock aggregateLock = new AggregateWithLoadLock(aggregate, unitOfWork);
            AggregateKey key = new AggregateKey(typeof(TAggregate), aggregate.Id);
            // Adding the same type and id twice throws; only an existing entry holding no aggregate is replaced.
            _cachedAggregates.AddOrUpdate(key, aggregateLock, (_, v) =>
            {
                if (v == null || v.ReadAggregate == null)
                {
                    return aggregateLock;
                }

                ExpertEstimationException ex = new ExpertEstimationException("An aggregate controller cache entry for " + typeof(TAggregate).Name + " already exists.");
                Log.Error(ex, "[AC] {aggregateId}/{aggregateType} - [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] - Add-Error - A cache entry already exists for this aggregate.", aggregate.Id, typeof(TAggregate).Name, unitOfWork.Id, unitOfWork.CorrelationId);
                throw ex;
            });

            // Requires the unit of work to be ICommittable; the cast below throws
            // InvalidCastException otherwise.
            unitOfWork.Add(aggregate);
            ((ICommittable)unitOfWork).AddActionAfterCommit((bool committed, ISet<Guid> dirtyShardIds) =>
            {
                // The key-and-value Remove only deletes the entry if it still maps to this exact
                // lock object, so an entry replaced in the meantime is left alone.
                if (!committed)
                {
                    ((ICollection<KeyValuePair<AggregateKey, AggregateWithLoadLock>>)_cachedAggregates).Remove(new KeyValuePair<AggregateKey, AggregateWithLoadLock>(key, aggregateLock));
                }
                // Releases the lock taken by the constructor; on commit the write copy becomes a
                // clone of the added aggregate, so read and write copies stop being the same
                // instance.
                aggregateLock.ReleaseWriteLock(
                        committed,
                        aggregate,
                        (TAggregate source, TAggregate original) => AggregateCloner.CloneAggregate(source, original, dirtyShardIds));
            });
        }

        /// <summary>
        /// Returns false when no aggregate with this id exists; the write lock taken by GetForWrite
        /// is still released through its own after-commit callback.
        /// </summary>
        public bool Delete<TAggregate>(Guid id, IUnitOfWork unitOfWork, ISession session)
            where TAggregate : Aggregate
        {
            Log.Verbose("[AC] {aggregateId}/{aggregateType} - [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] - Delete", id, typeof(TAggregate).Name, unitOfWork.Id, unitOfWork.CorrelationId);

            // Taking the write lock first makes the delete wait for any other unit of work
            // currently modifying the aggregate.
            var aggregate = GetForWrite<TAggregate>(id, unitOfWork, session);
            if (aggregate == null)
            {
                return false;
            }

            unitOfWork.Delete(aggregate);

            AggregateKey key = new AggregateKey(typeof(TAggregate), aggregate.Id);
            // The entry leaves the cache at once but is disposed only after a successful commit;
            // on rollback it is dropped without disposal and will be reloaded on the next request.
            // A read meanwhile (a calculation of the project) loads the aggregate again from the
            // store, which still holds it until the commit: that copy leaves the cache on commit too.
            if (_cachedAggregates.TryRemove(key, out AggregateWithLoadLock disposeMe))
            {
                ((ICommittable)unitOfWork).AddActionAfterCommit((bool committed, ISet<Guid> _) =>
                {
                    if (committed)
                    {
                        disposeMe.Dispose();
                        _cachedAggregates.TryRemove(key, out AggregateWithLoadLock loadedMeanwhile);
                    }
                });
            }
            // Reports the current cache size to the performance counter; the count may already
            // differ once the commit callback runs.
            PerformanceCounters.UpdateCounter(ExpertEstimationPerformanceCounterType.CachedAggregateCount, _cachedAggregates.Count);
            return true;
        }

        /// <summary>
        /// A cached entry answers from its read copy, which can block while that aggregate is being
        /// committed; an entry whose load found nothing counts as absent. Uncached ids are checked
        /// in the store without loading or caching them.
        /// </summary>
        public bool Contains<TAggregate>(Guid id, ISession session)
            where TAggregate : Aggregate
        {
            AggregateKey key = new AggregateKey(typeof(TAggregate), id);
            if (_cachedAggregates.TryGetValue(key, out AggregateWithLoadLock aggregateLock))
            {
                Log.Verbose("[AC] {aggregateId}/{aggregateType} - Contains-Found - {cachedAggregateCount} Cached Aggregates", id, typeof(TAggregate).Name, _cachedAggregates.Count);
                return aggregateLock.ReadAggregate != null;
            }

            Log.Verbose("[AC] {aggregateId}/{aggregateType} - Contains-NotFoundInCache - {cachedAggregateCount} Cached Aggregates", id, typeof(TAggregate).Name, _cachedAggregates.Count);
            return session.Exists<TAggregate>(id);
        }

        /// <summary>
        /// Ids are flattened across aggregate types, so an id cached under several types appears
        /// once.
        /// </summary>
        public ISet<Guid> GetCachedAggregateIds()
        {
            return _cachedAggregates.Keys.Select(k => k.Id).ToHashSet();
        }

        /// <summary>
        /// Drops every cached aggregate with this id except the project, project-result and node
        /// security configuration types, which stay cached.
        /// </summary>
        public void Purge(Guid id)
        {
            Log.Verbose("[AC] [Project:{projectId}] - Purge - Start {cachedAggregateCount} Cached Aggregates", id, _cachedAggregates.Count);

            var idMatches = _cachedAggregates.Keys.Where(k => k.Id == id
                        && k.Type != typeof(Project)
                        && k.Type != typeof(ProjectResult)
                        && k.Type != typeof(NodeSecurityConfiguration)
                        && k.Type != typeof(NodeSecurityConfigurations));

            // ToArray snapshots the matching keys so removals during the loop do not affect the
            // enumeration.
            foreach (var cachedAggregateKey in idMatches.ToArray())
            {
                string typeName = cachedAggregateKey.Type.Name;
                Log.Verbose("[AC] {aggregateId}/{aggregateType} - Purge - Removing", cachedAggregateKey.Id, typeName);

                if (_cachedAggregates.TryRemove(cachedAggregateKey, out AggregateWithLoadLock disposeMe))
                {
                    // Waits until no unit of work holds the write lock before disposing the entry,
                    // so no writer in progress has the entry's events disposed under it.
                    disposeMe.Wait();
                    disposeMe.Dispose();
                }
            }

            LogAggregatesStillInCache();
            PerformanceCounters.UpdateCounter(ExpertEstimationPerformanceCounterType.CachedAggregateCount, _cachedAggregates.Count);
        }

        /// <summary>
        /// Diagnostic only; returns at once unless verbose logging is enabled, which avoids
        /// grouping the whole key set on every purge.
        /// </summary>
        private void LogAggregatesStillInCache()
        {
            if (!Log.IsEnabled(Serilog.Events.LogEventLevel.Verbose))
            {
                return;
            }

            // Groups the remaining keys by id, leaving out NodeSecurityConfiguration, so each id
            // is listed once with the type names cached for it.
            Dictionary<Guid, string[]> projectsInCache = _cachedAggregates.Keys.Where(k => k.Type != typeof(NodeSecurityConfiguration))
                                                                               .GroupBy(k => k.Id)
                                                                               .ToDictionaryWithCapacity(k => k.Key, k => k.Select(a => a.Type.Name).ToArray());

            Log.Verbose("[AC] - LogAggregatesStillInCache - Projects In Cache ({ProjectCountInCache})", projectsInCache.Count);
            foreach (KeyValuePair<Guid, string[]> item in projectsInCache)
            {
                Log.Verbose("[AC] - LogAggregatesStillInCache - {AggregateId}/{Aggregates}", item.Key, string.Join(",", item.Value));
            }
        }

        /// <summary>
        /// Returns the cached entry for the key, creating and loading it if needed, except for the
        /// doNotCache miss case, which returns an uncached read-only entry.
        /// </summary>
        AggregateWithLoadLock GetAggregateWithLock<TAggregate>(Guid id, ISession session, bool doNotCache = false)
            where TAggregate : Aggregate
        {
            AggregateKey key = new AggregateKey(typeof(TAggregate), id);

            // The read-only entry loads once and never gets a write copy, so it is only good for
            // ReadAggregate.
            if (doNotCache && !_cachedAggregates.ContainsKey(key))
            {
                return new AggregateWithLoadLock(() => LoadAggregate<TAggregate>(id, session), readOnly: true);
            }

            // Under contention ConcurrentDictionary may run this factory more than once, but only
            // one resulting entry is stored and returned to all callers.
            AggregateWithLoadLock aggregateLock = _cachedAggregates.GetOrAdd(key, _ => new AggregateWithLoadLock(() => LoadAggregate<TAggregate>(id, session), false));

            PerformanceCounters.UpdateCounter(ExpertEstimationPerformanceCounterType.CachedAggregateCount, _cachedAggregates.Count);
            return aggregateLock;
        }

        /// <summary>
        /// Returns null, after a warning, when the session has no document for the id; the caller's
        /// entry then holds a null aggregate.
        /// </summary>
        TAggregate LoadAggregate<TAggregate>(Guid id, ISession session)
        where TAggregate : Aggregate
        {
            TAggregate aggregate = session.Load<TAggregate>(id);

            if (aggregate == null)
            {
                Log.Warning("[AC] {aggregateId}/{aggregateType} - LoadAggregate-Failed - Failed to load document {document} from data store.", id, typeof(TAggregate).Name, GetDocumentKey(typeof(TAggregate), id));
                return null;
            }

            // Shards are attached only after the owning aggregate itself was found.
            LoadShards(session, aggregate);

            return aggregate;
        }

        /// <summary>
        /// Only aggregates implementing IShardOwner are touched; others are returned as loaded.
        /// </summary>
        private static void LoadShards<TAggregate>(ISession session, TAggregate aggregate)
            where TAggregate : Aggregate
        {
            if (aggregate is Calretec.ExpertEstimation.Interfaces.IShardOwner shardOwnerAggregate)
            {
                foreach (KeyValuePair<Guid, SerializableType> shardId in shardOwnerAggregate.ShardTypesById)
                {
                    // Each shard is loaded by its recorded id and type; one that comes back null
                    // or is not an IShard is skipped without error.
                    if (session.Load(shardId.Key, shardId.Value.Type) is Calretec.ExpertEstimation.Interfaces.IShard shard)
                    {
                        shardOwnerAggregate.AddShard(shard);
                    }
                }

                // Runs once after every listed shard has been tried, so post-load logic can rely
                // on all loadable shards being attached.
                shardOwnerAggregate.ExecuteAfterLoad();
            }
        }

        /// <summary>
        /// Builds the next write copy: source is the instance to copy and original is the previous
        /// read copy, or null when read and write copies were the same object.
        /// </summary>
        delegate T AggregateCloner<T>(T source, T original);

        /// <summary>
        /// Per-aggregate lock: a read lock that is closed only during a commit, a write lock held
        /// by one unit of work at a time, and separate read and write instances of the aggregate.
        /// </summary>
        class AggregateWithLoadLock : IDisposable
        {
            /// <summary>
            /// Manual-reset so that, once the read copy is loaded, every later wait returns
            /// immediately; set to null on dispose, hence the null-conditional calls in the loader
            /// constructor.
            /// </summary>
            ManualResetEvent _readAggregateLoadedEvent;
            ManualResetEvent _writeAggregateLoadedEvent;
            /// <summary>
            /// Auto-reset so each successful wait admits exactly one unit of work; ReleaseWriteLock
            /// sets it again to admit the next one.
            /// </summary>
            readonly AutoResetEvent _writeLockEvent;
            /// <summary>
            /// Starts signalled; MarkAsDirty resets it and ReleaseWriteLock sets it, so readers
            /// block only between the before-commit and after-commit steps.
            /// </summary>
            readonly ManualResetEvent _readLockEvent;

            /// <summary>
            /// The unit of work that currently holds the write lock, or null when the lock is free.
            /// </summary>
            IUnitOfWork _unitOfWork;
            /// <summary>
            /// Captured when the lock is obtained and logged by waiting threads to show who holds
            /// the lock.
            /// </summary>
            string _writeLockStackTrace;
            Aggregate _readAggregate;
            Aggregate _writeAggregate;
            /// <summary>
            /// Per-lock clone used only by a calculation unit of work; cleared on release.
            /// </summary>
            Aggregate _tempWriteAggregate;
            /// <summary>
            /// Re-entrancy count for the holding unit of work; the lock is released only when it
            /// drops back to zero.
            /// </summary>
            int _writeLockHoldCount;

            bool _isDisposed;

            const string CalretecStackTraceLinePrefix = "at Calretec";

            /// <summary>
            /// Read copy and write copy start unloaded; readers start unblocked.
            /// </summary>
            AggregateWithLoadLock()
            {
                _readAggregateLoadedEvent = new ManualResetEvent(false);
                _writeAggregateLoadedEvent = new ManualResetEvent(false);
                _readLockEvent = new ManualResetEvent(true);
            }

            /// <summary>
            /// Used for a newly added aggregate: the adding unit of work already holds the write
            /// lock, so the write-lock event starts unsignalled.
            /// </summary>
            public AggregateWithLoadLock(Aggregate aggregate, IUnitOfWork unitOfWork)
                : this()
            {
                _writeLockEvent = new AutoResetEvent(false);
                _unitOfWork = unitOfWork;
                _writeLockHoldCount = 1;

                _readAggregate = aggregate;
                _readAggregateLoadedEvent.Set();
                _writeAggregate = aggregate;
                _writeAggregateLoadedEvent.Set();
            }

            /// <summary>
            /// Used on a cache miss: the write lock starts free. The loader runs synchronously
            /// here, so both loaded events are already set by the time the entry is published.
            /// </summary>
            public AggregateWithLoadLock(Func<Aggregate> aggregateLoader, bool readOnly = false)
                : this()
            {
                _writeLockEvent = new AutoResetEvent(true);

                // The first call gives the read copy; the second call below gives a separate write
                // copy, so a writer's edits are not visible to readers until commit.
                var readAggregate = aggregateLoader.Invoke();

                if (_isDisposed)
                {
                    return;
                }
                _readAggregate = readAggregate;
                _readAggregateLoadedEvent?.Set();

                // A read-only entry marks the write copy as loaded but leaves it null.
                if (readOnly)
                {
                    _writeAggregateLoadedEvent?.Set();
                    return;
                }

                var writeAggregate = aggregateLoader.Invoke();

                if (_isDisposed)
                {
                    return;
                }
                _writeAggregate = writeAggregate;
                _writeAggregateLoadedEvent?.Set();
            }

            ~AggregateWithLoadLock()
            {
                Dispose(false);
            }

            /// <summary>
            /// Waits first for the load, then for any commit in progress; a wait result without a
            /// value is treated as the event being closed and throws.
            /// </summary>
            public Aggregate ReadAggregate
            {
                get
                {
                    ThrowIfAlreadyDisposed();
                    if (!_readAggregateLoadedEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                    {
                        Log.Warning("[AWLL] {AggregateId}/{AggregateType} - ReadAggregate - Waiting on Loaded Event (Iterations: {Iterations}, Time Waiting: {TimeWaiting})"
                            , _readAggregate?.Id.ToString() ?? "NULL"
                            , _readAggregate?.GetType().Name ?? "NULL"
                            , waitCount
                            , timeSpan);
                    }).HasValue)
                    {
                        throw new ExpertEstimationException("The Read Aggregate Loaded event was not able to be acquired because it was already closed.");
                    }

                    // Only a commit between MarkAsDirty and ReleaseWriteLock keeps this event
                    // reset; while it is reset the wait callback logs the holder's id and both
                    // stack traces.
                    if (!_readLockEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                    {
                        Log.Warning("[AWLL] {AggregateId}/{AggregateType} - ReadAggregate - Waiting on Lock Event (Iterations: {Iterations}, Time Waiting: {TimeWaiting}, UnitOfWork With Lock Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, Read StackTrace: {StackTrace}, Write StackTrace: {WriteStackTrace})"
                            , _readAggregate?.Id.ToString() ?? "NULL"
                            , _readAggregate?.GetType().Name ?? "NULL"
                            , waitCount
                            , timeSpan
                            , _unitOfWork?.Id.ToString() ?? "NULL"
                            , _unitOfWork?.CorrelationId.ToString() ?? "NULL"
                            , GenerateCleanStackTrace()
                            , _writeLockStackTrace);
                    }).HasValue)
                    {
                        throw new ExpertEstimationException("The Read Aggregate Lock event was not able to be acquired because it was already closed.");
                    }
                    return _readAggregate;
                }
            }

            /// <summary>
            /// Expected to be called by the current lock holder, since the choice below depends on
            /// the holding unit of work.
            /// </summary>
            public TAggregate GetModifiableAggregate<TAggregate>()
                where TAggregate : Aggregate
            {
                ThrowIfAlreadyDisposed();
                if (!_writeAggregateLoadedEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                {
                    Log.Warning("[AWLL] {AggregateId}/{AggregateType} - GetModifiableAggregate - Waiting on Loaded Event (Iterations: {Iterations}, Time Waiting: {TimeWaiting})"
                        , _writeAggregate?.Id.ToString() ?? "NULL"
                        , _writeAggregate?.GetType().Name ?? "NULL"
                        , waitCount
                        , timeSpan);
                }).HasValue)
                {
                    throw new ExpertEstimationException("The Write Aggregate Loaded event was not able to be acquired because it was already closed.");
                }

                // Precedence gives (IsForCalculation ?? false) ? clone : shared copy; a
                // calculation reuses its clone across calls within the same lock hold, so repeated
                // GetForWrite calls return the same object.
                return _unitOfWork?.IsForCalculation ?? false ? (TAggregate)_tempWriteAggregate ?? CloneWriteAggregate<TAggregate>() : (TAggregate)_writeAggregate;
            }

            /// <summary>
            /// Clones with no original and no dirty shard ids, giving a full copy of the current
            /// write copy.
            /// </summary>
            private TAggregate CloneWriteAggregate<TAggregate>()
                where TAggregate : Aggregate
            {
                _tempWriteAggregate = AggregateCloner.CloneAggregate(_writeAggregate as TAggregate, original: null, dirtyShardIds: null);
                return (TAggregate)_tempWriteAggregate;
            }

            /// <summary>
            /// Called just before commit; readers calling ReadAggregate block from here until the
            /// after-commit release.
            /// </summary>
            public void MarkAsDirty()
            {
                ThrowIfAlreadyDisposed();
                _readLockEvent.Reset();
                Log.Debug("[AWLL] {AggregateId}/{AggregateType} [UnitOfWork Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}] - MarkAsDirty - Obtained", _readAggregate?.Id.ToString() ?? "NULL", _readAggregate?.GetType().Name ?? "NULL", _unitOfWork?.Id.ToString() ?? "NULL", _unitOfWork?.CorrelationId.ToString() ?? "NULL");
            }

            bool IsUnitOfWorkForCalculation(IUnitOfWork unitOfWork)
            {
                return unitOfWork != null && unitOfWork.IsForCalculation;
            }

            bool IsUnitOfWorkSchedulingCalculation(IUnitOfWork unitOfWork)
            {
                return unitOfWork != null && unitOfWork.IsForSchedulingCalculation;
            }

            /// <summary>
            /// True only when the current holder is a calculation and the requester either is not a
            /// calculation or runs a higher calculation type; a requester that schedules a
            /// calculation never preempts. Example: holder type 1, requester type 2 gives true;
            /// requester type 1 gives false.
            /// </summary>
            bool UnitOfWorkShouldOverrideCalculationUnitOfWork(IUnitOfWork newUnitOfWork)
            {
                if (!IsUnitOfWorkForCalculation(_unitOfWork))
                {
                    return false;
                }
                if (IsUnitOfWorkSchedulingCalculation(newUnitOfWork))
                {
                    return false;
                }
                // Compares CurrentCalculationType with <=, so an equal type does not preempt.
                if (IsUnitOfWorkForCalculation(newUnitOfWork) &&
                    newUnitOfWork.CalculationContext.CurrentCalculationType <=
                    _unitOfWork.CalculationContext.CurrentCalculationType)
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Acquires the write lock for unitOfWork, blocking until the current holder releases
            /// it; a second request from the holder only increments the hold count.
            /// </summary>
            public void RequestWriteLock(IUnitOfWork unitOfWork)
            {
                ThrowIfAlreadyDisposed();

                if (unitOfWork == null)
                {
                    Log.Warning("The parameter unitOfWork is null!");
                }

                if (_writeAggregate == null)
                {
                    Log.Warning("The field _writeAggregate is null!");
                }

                // Re-entrant path: no wait, so nested GetForWrite calls in one unit of work cannot
                // deadlock on their own lock.
                if (unitOfWork == _unitOfWork)
                {
                    _writeLockHoldCount++;
                    return;
                }

                // The holder is asked to cancel and reschedule, but this call still waits below
                // until the holder actually releases the lock.
                if (UnitOfWorkShouldOverrideCalculationUnitOfWork(unitOfWork))
                {
                    _unitOfWork.CancelCalculationAndReschedule(unitOfWork);
                }

                // Precedence: !(…HasValue) is lifted over bool?, and ?? true treats a null event
                // like a closed one, so both cases throw. The callback runs repeatedly while
                // waiting.
                if (!_writeLockEvent?.WaitOneWithWaitAction((waitCount, timeSpan) => {
                    Log.Debug("[AWLL] {AggregateId}/{AggregateType} [UnitOfWork Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, UnitOfWorkWithLock: {UowWithLockId}] Request Write Lock Wait Action"
                        , _writeAggregate?.Id.ToString() ?? "NULL"
                        , _writeAggregate?.GetType().Name ?? "NULL"
                        , unitOfWork?.Id.ToString() ?? "NULL"
                        , unitOfWork?.CorrelationId.ToString() ?? "NULL"
                        , _unitOfWork?.Id.ToString() ?? "No lock");
                    // A cancelled calculation gives up waiting by throwing
                    // OperationCanceledException out of the wait callback, so the lock is not
                    // acquired.
                    if (unitOfWork?.IsForCalculation ?? false)
                    {
                        if (unitOfWork.CalculationContext?.CancellationToken != null)
                        {
                            if (unitOfWork.CalculationContext.CancellationToken.IsCancellationRequested)
                            {
                                throw new OperationCanceledException($"[AWLL] {_writeAggregate?.Id.ToString() ?? "NULL"}/{_writeAggregate?.GetType().Name ?? "NULL"} [UnitOfWork Id:{unitOfWork.Id.ToString()}, ParentId:{unitOfWork.CorrelationId.ToString()}, UnitOfWorkWithLock: {_unitOfWork?.Id.ToString() ?? "No lock"}] - GetForWrite-RequestWriteLock Waiting - This UoW has been cancelled. No longer require WriteLock");
                            }
                        }
                    }
                    // Stack traces are logged only on every tenth iteration from the tenth on,
                    // e.g. at 10, 20, 30, to limit log volume.
                    bool includeStackTrace = ((waitCount >= 10) && ((waitCount % 10) == 0));
                    Log.Warning("[AWLL] {AggregateId}/{AggregateType} [UnitOfWork Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, UnitOfWorkWithLock: {UnitOfWorkIdWithLock}] - GetForWrite-RequestWriteLock Waiting - [IterationCount: {IterationCount}, Time Waiting: {TimeWaiting},\r\nStacktrace: {StackTrace},\r\nWrite StackTrace: {WriteStackTrace}]"
                        , _writeAggregate?.Id.ToString() ?? "NULL"
                        , _writeAggregate?.GetType().Name ?? "NULL"
                        , unitOfWork?.Id.ToString() ?? "NULL"
                        , unitOfWork?.CorrelationId.ToString() ?? "NULL"
                        , _unitOfWork?.Id.ToString() ?? "No lock"
                        , waitCount
                        , timeSpan
                        , includeStackTrace ? GenerateCleanStackTrace() : String.Empty
                        , includeStackTrace ? _writeLockStackTrace : String.Empty);
                }).HasValue ?? true)
                {
                    throw new ExpertEstimationException("The Write Aggregate Lock event was not able to be acquired because it was already closed.");
                }

                // Set only after the wait succeeds, so holder, count and trace always describe the
                // unit of work that owns the lock.
                _unitOfWork = unitOfWork;
                _writeLockHoldCount = 1;
                _writeLockStackTrace = GenerateCleanStackTrace();
                Log.Debug("[AWLL] {AggregateId}/{AggregateType} [UnitOfWork Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}] - RequestWriteLock - Obtained", _writeAggregate?.Id.ToString() ?? "NULL", _writeAggregate?.GetType().Name ?? "NULL", unitOfWork?.Id, unitOfWork?.CorrelationId);
            }

            string GenerateCleanStackTrace()
            {
                var cleanAndFilteredStackTrace = Environment.StackTrace.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                                                                       .SkipWhile(stringLine => !IsCalretecOriginatedSource(stringLine) || stringLine.Contains(nameof(GenerateCleanStackTrace)))
                                                                       .TakeWhile((s, i) => IsCalretecOriginatedSource(s) || i < 10);

                return string.Join(Environment.NewLine, cleanAndFilteredStackTrace);
            }

            /// <summary>
            /// Leading whitespace is trimmed because stack-trace lines are indented; the comparison
            /// is ordinal and case-sensitive.
            /// </summary>
            static bool IsCalretecOriginatedSource(string stringLine)
            {
                return stringLine.TrimStart().StartsWith(CalretecStackTraceLinePrefix, StringComparison.Ordinal);
            }

            /// <summary>
            /// Called from after-commit callbacks; returns early if the entry was disposed or the
            /// hold count is still above zero, so only the outermost release of a nested hold does
            /// the swap.
            /// </summary>
            public void ReleaseWriteLock<TAggregate>(bool committed, TAggregate aggregate, AggregateCloner<TAggregate> cloner)
                where TAggregate : Aggregate
            {
                Log.Debug("[AWLL] {AggregateId}/{AggregateType} - ReleaseWriteLock - ReadAggregate is {ReadAggregate}, WriteAggregate is {WriteAggregate}", aggregate?.Id.ToString() ?? "NULL", aggregate?.GetType().Name ?? "NULL", _readAggregate?.GetType().Name ?? "NULL", _writeAggregate?.GetType().Name ?? "NULL");

                if (_isDisposed)
                {
                    return;
                }

                // Example: two GetForWrite calls in one unit of work give a count of 2; the first
                // release leaves 1 and returns here, the second reaches 0 and continues.
                if (--_writeLockHoldCount > 0)
                {
                    return;
                }

                TAggregate originalReadAggregate = null;
                // On commit the committed instance becomes the read copy; the previous read copy
                // is kept as the cloner's original only when it was a separate object.
                if (committed)
                {
                    if (!ReferenceEquals(_readAggregate, _writeAggregate))
                    {
                        originalReadAggregate = (TAggregate)_readAggregate;
                    }
                    _readAggregate = aggregate;
                    Log.Debug("[AWLL] {AggregateId}/{AggregateType} - ReleaseWriteLock - Aggregate is committed. Original is {AggregateType}", _readAggregate?.Id.ToString() ?? "NULL", _readAggregate?.GetType().Name ?? "NULL", originalReadAggregate?.GetType().Name ?? "NULL");
                }

                // Readers are released before the write copy is rebuilt; they read the new read
                // copy, which no longer changes.
                _readLockEvent.Set();
                Log.Debug("[AWLL] {AggregateId}/{AggregateType} - ReleaseWriteLock - Read Lock has been set.", _readAggregate?.Id.ToString() ?? "NULL", _readAggregate?.GetType().Name ?? "NULL");

                // On rollback the write copy is rebuilt from the read copy, which discards the
                // uncommitted edits; a calculation rollback skips this in the non-mass-import case
                // because its edits went to the temp clone.
                if (ShouldCloneAggregate(committed))
                {
                    // Assigned before the write-lock event is set, so the next writer sees the new
                    // write copy.
                    _writeAggregate = (Aggregate)cloner(GetAggregateToClone(committed, aggregate), originalReadAggregate);
                }
                _tempWriteAggregate = null;
                _unitOfWork = null;
                _writeLockStackTrace = null;
                // Last step: only now can the next unit of work waiting in RequestWriteLock or
                // Wait proceed.
                _writeLockEvent.Set();
                if (_readAggregate == null && _writeAggregate == null)
                {
                    Log.Debug("[AWLL] NULL/NULL - ReleaseWriteLock - Read and Write are null");
                }
                else if (_readAggregate == null)
                {
                    Log.Debug("[AWLL] {AggregateId}/{AggregateType} - ReleaseWriteLock - Read is NULL", _writeAggregate.Id.ToString(), _writeAggregate.GetType().Name);
                }
                else
                {
                    Log.Debug("[AWLL] {AggregateId}/{AggregateType} - ReleaseWriteLock", _readAggregate.Id.ToString(), _readAggregate.GetType().Name);
                }
            }

            /// <summary>
            /// In mass-import mode a committed write keeps read and write pointing at the same
            /// instance unless it is an ISystemAggregate, so no clone is made.
            /// </summary>
            bool ShouldCloneAggregate(bool committed)
            {
                if (MassImport)
                {
                    return !committed || _writeAggregate is ISystemAggregate;
                }
                else
                {
                    // Reads _unitOfWork before ReleaseWriteLock sets it to null; when GetForWrite was
                    // called more than once in a unit of work, only its last release gets here.
                    return committed || !IsUnitOfWorkForCalculation(_unitOfWork);
                }
            }

            /// <summary>
            /// Committed: copy the just-committed instance. Rolled back: copy the read copy, which
            /// still holds the last committed state.
            /// </summary>
            TAggregate GetAggregateToClone<TAggregate>(bool committed, TAggregate aggregate)
                where TAggregate : Aggregate
            {
                return committed
                    ? aggregate
                    : (TAggregate)_readAggregate;
            }

            private void ThrowIfAlreadyDisposed()
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("The AggregateWithLoadLock object has been disposed");
                }
            }

            /// <summary>
            /// Returns once no unit of work holds the write lock; because the event is auto-reset,
            /// a successful wait also leaves the lock taken, which keeps writers out until Purge
            /// disposes the entry.
            /// </summary>
            public void Wait()
            {
                ThrowIfAlreadyDisposed();
                if (!_writeLockEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                {
                    Log.Warning("[AWLL] {AggregateId}/{AggregateType} - Wait - Waiting on Write Lock Event (Iterations: {Iterations}, Time Waiting: {TimeWaiting})",
                        _readAggregate?.Id.ToString() ?? "NULL", _readAggregate?.GetType().Name ?? "NULL", waitCount, timeSpan);
                }).HasValue)
                {
                    throw new ExpertEstimationException("The Write Aggregate Lock event was not able to be acquired because it was already closed.");
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Idempotent through _isDisposed. The finalizer path passes false and only clears
            /// references, since the wait handles may already have been finalized.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (_isDisposed)
                {
                    return;
                }

                // Loaded events are nulled after disposal so the loader constructor's
                // null-conditional Set calls skip them instead of touching a disposed handle.
                if (disposing)
                {
                    _readAggregateLoadedEvent.Dispose();
                    _readAggregateLoadedEvent = null;
                    _writeAggregateLoadedEvent.Dispose();
                    _writeAggregateLoadedEvent = null;
                    _readLockEvent.Dispose();
                    _writeLockEvent.Dispose();
                }

                _readAggregate = null;
                _writeAggregate = null;
                _unitOfWork = null;
                _isDisposed = true;
            }
        }
    }
}
