/*
 * Collects the inserts, updates and deletes of aggregates and their shards, along with queued
 * messages, scheduled calculations and callbacks, during one operation, and writes the data in a
 * single session transaction on Commit. Callers record changes through Add, Update, Delete and
 * RegisterShardChanged (or a ShardChanged fact) and schedule calculations per project and type;
 * nothing is persisted before Commit. Commit raises ProjectModified facts and runs project message
 * callbacks. ProcessCommit then runs before-commit callbacks, expands shard changes, persists, and
 * hands a snapshot of messages and calculations to a background task. Complete, reached from
 * Commit and from every Dispose, waits for the save signal, runs after-commit callbacks, releases
 * project interest subscriptions and registers the undoable operation if one was created. The
 * Autofac component context is kept in the logical call context so code further down the call
 * chain can read it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Messages;
using Serilog;
using Serilog.Events;
using ICurrentContext = Calretec.ExpertEstimation.Interfaces.ICurrentContext;

namespace Calretec.ExpertEstimation.Infrastructure
{

    /// <summary>
    /// The Unit of Work used to track changes to aggregates and persist them together.
    /// </summary>
    /// <remarks>
    /// For AOP to do its magic we need to make this public so that IUnitOfWork can be public
    /// </remarks>
    public class UnitOfWork : IUnitOfWork, ICommittable, IHandle<ShardChanged>
    {
        /// <summary>
        /// Guards only the performance counter decrement in Dispose; the other Dispose steps run on
        /// each call.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Key under which SetComponentContext stores the Autofac component context in the logical
        /// call context and GetComponentContext reads it.
        /// </summary>
        private const string CurrentComponentContextKey = "CurrentComponentContext";
        private readonly IMessageSender _messageSender;
        private readonly ICalculationScheduler _calculationScheduler;
        private readonly IUndoableOperationManager _undoableOperationManager;
        private readonly UndoableOperation.Factory _undoableOperationFactory;
        private readonly Func<ISession> _sessionFactory;
        private readonly IInterestSubscriptionManager _interestSubscriptionManager;
        private readonly ISecurityPrivilegePublisher _securityPrivilegePublisher;
        /// <summary>
        /// Created on the first read of UndoableOperation; RegisterUndoableOperation adds it to the
        /// manager only if it was created, so a unit that never read it records no undo entry.
        /// </summary>
        private readonly Lazy<IUndoableOperation> _undoableOperation;

        /// <summary>
        /// _isCommitted is set only after ProcessCommit returns. Complete uses it to decide whether
        /// to wait on the save signal and register the undo operation. _publishPrivileges is set by
        /// PublishPrivilegesOnCompletion and read in ProcessCommit.
        /// </summary>
        private bool _isCommitted, _publishPrivileges;
        private readonly Guid _projectId;
        /// <summary>
        /// These callback queues are FIFO and drained with TryDequeue, each at a fixed point.
        /// Project message callbacks are drained in Commit, before-commit callbacks in BeginCommit,
        /// cancel callbacks in PerformAfterCancellationTasks and after-commit callbacks in
        /// Complete.
        /// </summary>
        private readonly ConcurrentQueue<Action> _projectMessageCallbacks = new ConcurrentQueue<Action>();
        private readonly ConcurrentQueue<Action> _callbacksBeforeCommit = new ConcurrentQueue<Action>();
        private readonly ConcurrentQueue<Action> _callbacksOnCancel = new ConcurrentQueue<Action>();
        /// <summary>
        /// After-commit callbacks receive the committed flag and the shard ids written, which are
        /// null when Complete is reached from Dispose.
        /// </summary>
        private readonly ConcurrentQueue<CommittedCallback> _callbacksAfterCommit = new ConcurrentQueue<CommittedCallback>();
        /// <summary>
        /// Held until commit; ProcessCommit sends a snapshot of them only after the data has been
        /// saved.
        /// </summary>
        private readonly ConcurrentQueue<Message> _messages = new ConcurrentQueue<Message>();
        /// <summary>
        /// Starts signaled so Complete does not block when nothing was saved; SaveChanges resets it
        /// before writing and DoSaveChanges sets it again when the write ends, whether it succeeded
        /// or failed.
        /// </summary>
        private readonly ManualResetEvent _saveEvent = new ManualResetEvent(true);
        /// <summary>
        /// Add, Update and Delete push without checking for duplicates, and ProcessShards pushes
        /// shard objects onto these same stacks during commit.
        /// </summary>
        private readonly ConcurrentStack<IIdentifiable> _inserts = new ConcurrentStack<IIdentifiable>();
        private readonly ConcurrentStack<IIdentifiable> _updates = new ConcurrentStack<IIdentifiable>();
        private readonly ConcurrentStack<IIdentifiable> _deletes = new ConcurrentStack<IIdentifiable>();
        /// <summary>
        /// Shards flagged as changed, keyed by (Id, runtime type) so repeated flags for one shard
        /// collapse to one entry; ProcessShards writes a flagged shard only when its owner is also
        /// in _updates.
        /// </summary>
        private readonly ConcurrentDictionary<Tuple<Guid, Type>, AggregateKey> _dirtyShards = new ConcurrentDictionary<Tuple<Guid, Type>, AggregateKey>();
        /// <summary>
        /// Shards found missing from an owner's shard map during ProcessShards; SaveChanges appends
        /// their keys to the aggregate deletes.
        /// </summary>
        private readonly ConcurrentDictionary<Tuple<Guid, Type>, AggregateKey> _deleteShards = new ConcurrentDictionary<Tuple<Guid, Type>, AggregateKey>();
        /// <summary>
        /// Pairs of (subscription id returned by SubscribeToProject, project id), kept so
        /// UnregisterAllProjectInterests can hand both back.
        /// </summary>
        private readonly ConcurrentStack<Tuple<Guid, Guid>> _recordedInterest = new ConcurrentStack<Tuple<Guid, Guid>>();
        /// <summary>
        /// One calculation context per ScheduledCalculationType for each project; the inner
        /// dictionary is a plain Dictionary, not a concurrent one.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IDictionary<ScheduledCalculationType, ICalculationContext>> _calculations =
            new ConcurrentDictionary<Guid, IDictionary<ScheduledCalculationType, ICalculationContext>>();

        /// <summary>
        /// Dispose logs the elapsed milliseconds since this moment.
        /// </summary>
        private readonly DateTimeOffset _startTime = DateTimeOffset.UtcNow;

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        public UnitOfWork(
            IComponentContext componentContext,
            IMessageSender messageSender,
            ICalculationScheduler calculationScheduler,
            IUndoableOperationManager operationManager,
            UndoableOperation.Factory undoableOperationFactory,
            Func<ISession> sessionFactory,
            IInterestSubscriptionManager interestSubscriptionManager,
            ICurrentContext currentContext,
            ISecurityPrivilegePublisher securityPrivilegePublisher)
        {
            _messageSender = messageSender;
            _calculationScheduler = calculationScheduler;
            _undoableOperationManager = operationManager;
            _undoableOperationFactory = undoableOperationFactory;
            _sessionFactory = sessionFactory;
            _interestSubscriptionManager = interestSubscriptionManager;
            _securityPrivilegePublisher = securityPrivilegePublisher;

            // Subscribes to the current project for the life of the unit; Complete releases the
            // subscription.
            if (currentContext.HasProjectId)
            {
                //Lets watch this project for activity.
                RegisterProjectInterests(new[] { currentContext.ProjectId});
            }

            Id = Guid.NewGuid();
             // The factory receives the GetComponentContext method itself, so the operation reads
             // the component context from the logical call context each time it calls the
             // delegate, not a value captured here.
             _undoableOperation = new Lazy<IUndoableOperation>(() => _undoableOperationFactory(GetComponentContext));
            DeferSave = true;
            // With the default of false, Commit raises ProjectModified facts for changed projects.
            SkipSettingLastModifiedDate = false;
            
            //Set the Component Context based on the object passed in. 
            SetComponentContext(componentContext);
            
            //If the current context has a project set the ProjectId.
            _projectId = currentContext.HasProjectId ? currentContext.ProjectId : Guid.Empty;

            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Unit of work Created",
                Id, CorrelationId, _projectId);

            //Increment the Unit Of Work Counter.
            PerformanceCounters.IncrementCounter(ExpertEstimationPerformanceCounterType.UnitOfWorkCount);
        }
        /// <summary>
        /// Generated per instance; it appears in every log line and is passed to the calculation
        /// scheduler with each project's calculations.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Logged as ParentUnitOfWorkId; this class never assigns it, so it stays Guid.Empty unless
        /// a caller sets it.
        /// </summary>
        public Guid CorrelationId { get; set; }

        public IUndoableOperation UndoableOperation => _undoableOperation.Value;

        /// <summary>
        /// Read by ScheduleCalculations on the background path after the save; the
        /// ScheduleCalculation methods still fill _calculations while it is set.
        /// </summary>
        public bool SuppressCalculations { get; set; }

        public bool DeferSave { get; set; }

        public bool SkipSettingLastModifiedDate { get; set; }

        #region Component Context Methods

        /// <summary>
        /// Returns null when nothing is stored under the key or the stored value is not an
        /// IComponentContext; logical call context data flows to work started from the same call
        /// chain on .NET Framework.
        /// </summary>
        internal static IComponentContext GetComponentContext()
        {
            return CallContext.LogicalGetData(CurrentComponentContextKey) as IComponentContext;
        }
        /// <summary>
        /// Static because the value belongs to the calling flow's logical call context, not to this
        /// instance: a later unit created on the same flow replaces it, and Dispose clears it by
        /// storing null.
        /// </summary>
        private static void SetComponentContext(IComponentContext componentContext)
        {
            CallContext.LogicalSetData(CurrentComponentContextKey, componentContext);
        }
        #endregion

        #region Register Shard Changes

        /// <summary>
        /// Flags the Shard changed for writting, this is faster than having to update the full object.
        /// </summary>
        /// <param name="shard"></param>
        public void RegisterShardChanged(IShard shard)
        {
            // Keyed by the shard's runtime type, which is the type ProcessShards looks up for each
            // shard of an updated owner.
            var shardKey = new AggregateKey(shard.GetType(), shard.Id);
            _dirtyShards.TryAddOrTryUpdate(new Tuple<Guid, Type>(shardKey.Id, shardKey.Type), shardKey);
        }

        /// <summary>
        /// Same bookkeeping as RegisterShardChanged, but driven by a ShardChanged fact;
        /// fact.ShardType must equal the shard's runtime type for ProcessShards to match the entry.
        /// </summary>
        public void Handle(ShardChanged fact)
        {
            var shardKey = new AggregateKey(fact.ShardType, fact.ShardId);
            _dirtyShards.TryAddOrTryUpdate(new Tuple<Guid, Type>(shardKey.Id, shardKey.Type), shardKey);
        }
        #endregion

        /// <summary>
        /// Runs Complete with a null shard set, so after-commit callbacks queued since the last
        /// Commit still run with the current committed flag. It then clears inserts, deletes,
        /// messages and calculations, and removes the logical call context entry.
        /// </summary>
        public void Dispose()
        {
            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Dispose - Start",
                Id, CorrelationId, _projectId);
            Complete(null);
            _inserts.Clear();
            _deletes.Clear();
            _messages.Clear();
            _calculations.Clear();

            //Remove the component context.
            SetComponentContext(null);

            var executionTime = DateTimeOffset.UtcNow.Subtract(_startTime);
            Log.Debug(
                "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Dispose - The Unit of Work took {UnitOfWorkDuration}ms",
                Id, CorrelationId, _projectId, executionTime.TotalMilliseconds);

            // Only the counter decrement is guarded, so repeated Dispose calls decrement it once
            // while the logging, Complete and clearing run every time.
            if (_isDisposed)
                return;
            _isDisposed = true;
            //Decrement the Unit Of Work Counter.
            PerformanceCounters.DecrementCounter(ExpertEstimationPerformanceCounterType.UnitOfWorkCount);
        }

        public void Add(Aggregate aggregate)
        {
            Log.Debug(
                "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - UoW Adding {AggregateId}/{AggregateType}",
                Id, CorrelationId, _projectId, aggregate.Id, aggregate.GetType().Name);
            // The same aggregate added twice appears twice in the inserts array handed to the
            // session.
            _inserts.Push(aggregate);
        }

        public void Update(Aggregate aggregate)
        {
            Log.Debug(
                "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - UoW Updating {AggregateId}/{AggregateType}",
                Id, CorrelationId, _projectId, aggregate.Id, aggregate.GetType().Name);
            _updates.Push(aggregate);
        }

        public void Delete(Aggregate aggregate)
        {
            Log.Debug(
                "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - UoW Deleting {AggregateId}/{AggregateType}",
                Id, CorrelationId, _projectId, aggregate.Id, aggregate.GetType().Name);
            // An aggregate that is also in _inserts is left out of the inserts at save time, but
            // its key is still sent as a delete.
            _deletes.Push(aggregate);
        }

        /// <summary>
        /// Send a message
        /// </summary>
        /// <param name="message">The message.</param>
        public void SendMessage(Message message)
        {
            // Sends at once, outside any commit, even if the unit later fails; QueueMessage defers
            // sending until after a successful save.
            _messageSender.SendMessageToAllSubscribersAsync(message, "[UOW][SendMessage]");
        }

        public void QueueMessage(Message message)
        {
            // A failed or cancelled commit never sends these, and Dispose discards them.
            _messages.Enqueue(message);
        }

        void ICommittable.AddActionBeforeCommit(Action callback)
        {
            _callbacksBeforeCommit.Enqueue(callback);
        }

        public void AddProjectMessageUpdateCallback(Action callback)
        {
            _projectMessageCallbacks.Enqueue(callback);
        }

        public void PerformAfterCancellationTasks()
        {
            // Callbacks enqueued by a running callback are also run, because the loop continues
            // until the queue is empty; no other method here drains this queue.
            while (_callbacksOnCancel.TryDequeue(out var action))
            {
                action();
            }

            // Throws only if another thread enqueued a callback after the loop finished.
            if(!_callbacksOnCancel.IsEmpty)
                throw new ExpertEstimationException("Not all Callbacks on Cancel were processed.");
        }

        void ICommittable.AddActionAfterCommit(CommittedCallback callback)
        {
            _callbacksAfterCommit.Enqueue(callback);
        }

        #region Calculation Scheduling

        /// <summary>
        /// Adds calculations to the queue if they are not already present.
        /// We Clear out the local ids if the scheduled calculation already existed.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="calculationType">Type of the calculation.</param>
        /// <param name="continuation">if set to <c>true</c> [continuation].</param>
        /// <returns></returns>
        public bool ScheduleCalculation(Guid projectId, ScheduledCalculationType calculationType, bool continuation = false)
        {
            // Null comes back only for ScheduledCalculationType.None, even though the project
            // entry may have been created first.
            var calc = GetOrCreateCalculationContext(projectId, calculationType, continuation, out var wasCreated);

            if (calc == null)
            {
                return false;
            }

            if (!wasCreated)
            {
                // Only an existing context is cleared; a context created by this call is left as
                // it was built.
                calc.Clear();
            }

            return true;
        }

        /// <summary>
        /// Determines whether [the specified project id] [add specific calculation to the queue].
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="calculationType">Type of the calculation.</param>
        /// <param name="ids"></param>
        /// <param name="continuation"></param>
        /// <returns></returns>
        public bool ScheduleCalculation(Guid projectId, ScheduledCalculationType calculationType, Guid[] ids, bool continuation = false)
        {
            var calc = GetOrCreateCalculationContext(projectId, calculationType, continuation, out var wasCreated);
            if (calc == null)
            {
                return false;
            }

            // An existing context that is not selective takes no ids: false is returned and the
            // ids are ignored. A newly created context always accepts them.
            if (!wasCreated && !calc.IsSelective)
            {
                return false;
            }

            // The context created above stays in _calculations even when this or a later check
            // returns false.
            if (ids == null)
            {
                return false;
            }

            // Except strips Guid.Empty and also removes duplicates: for example [A, Guid.Empty, A]
            // becomes [A], and [Guid.Empty] alone becomes empty and returns false below.
            ids = ids.Except(_emptyIds).ToArray();

            if (ids.None())
            {
                return false;
            }

            // A union, so ids repeated across calls are stored once.
            calc.Ids.UnionWith(ids);

            return true;
        }

        /// <summary>
        /// Single-element array used with Except to strip Guid.Empty from id lists.
        /// </summary>
        private static readonly Guid[] _emptyIds = new[] { Guid.Empty };

        /// <summary>
        /// Determines whether [the specified calculation type] [add the calculation to the queue based on its parent id].
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="calculationType">Type of the calculation.</param>
        /// <param name="parentId">The parent identifier.</param>
        /// <param name="ids">The child ids.</param>
        /// <param name="continuation"></param>
        /// <returns></returns>
        public bool ScheduleCalculation(Guid projectId,
            ScheduledCalculationType calculationType,
            Guid parentId,
            Guid[] ids,
            bool continuation = false)
        {
            // Schedules the parent itself as a selective id first; a parent of Guid.Empty or an
            // existing non-selective context stops here with false and records no children.
            if (!ScheduleCalculation(projectId, calculationType, new[] {parentId}, continuation))
            {
                return false;
            }

            if (ids == null)
            {
                return false;
            }

            ids = ids.Except(_emptyIds).ToArray();

            if (ids.None())
            {
                return false;
            }
            // Both keys exist here because the call above succeeded, which required
            // GetOrCreateCalculationContext to have added them.
            var calc = _calculations[projectId][calculationType];

            // Example: parent P with ids [A, Guid.Empty, B] leaves Ids containing P and
            // Children[P] = {A, B}; a second call with [B, C] makes Children[P] = {A, B, C}.
            if (!calc.Children.ContainsKey(parentId))
            {
                calc.Children.Add(parentId, new HashSet<Guid>(ids));
            }
            else
            {
                calc.Children[parentId].UnionWith(ids);
            }
            return true;
        }

        /// <summary>
        /// Gets or sets the calculation context.
        /// </summary>
        /// <value>The calculation context.</value>
        public ProjectScheduledCalculationContext CalculationContext { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is for calculation.
        /// </summary>
        /// <value><c>true</c> if this instance is for calculation; otherwise, <c>false</c>.</value>
        public bool IsForCalculation => CalculationContext != null;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is for scheduling calculation.
        /// </summary>
        /// <value><c>true</c> if this instance is for scheduling calculation; otherwise, <c>false</c>.</value>
        public bool IsForSchedulingCalculation { get; set; }

        /// <summary>
        /// Cancels the calculation and reschedules.
        /// </summary>
        /// <param name="newUnitOfWork">The next unit of work.</param>
        public void CancelCalculationAndReschedule(IUnitOfWork newUnitOfWork)
        {
            Log.Debug(
                "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - CancelCalculationAndReschedule - Cancelled by new GetForWrite from UoW {NewUniOfWorkId}",
                Id, CorrelationId, _projectId, newUnitOfWork.Id);
            // The reschedule is only queued here and runs when PerformAfterCancellationTasks is
            // called. The lambda reads CalculationContext and its Ids at that time, not now, and
            // casts the context to the concrete CalculationContext.
            _callbacksOnCancel.Enqueue(() => newUnitOfWork.ScheduleCalculation(CalculationContext.ProjectId, CalculationContext.CurrentCalculationType, ((CalculationContext)CalculationContext).Ids.ToArray(),false));
            CalculationContext.CancelTask(null);
        }

        #endregion

        /// <summary>
        /// Instead of publishing messages just on commits, if there was a change in what the user should have access to,
        /// we should publish it even if we do not end up committing the Unit Of Work.
        /// </summary>
        public void PublishPrivilegesOnCompletion()
        {
            // Only read in ProcessCommit, after SaveChanges has returned.
            _publishPrivileges = true;
        }

        private void ProcessProjectMessageCallbacks()
        {
            // Runs in Commit before ProcessCommit, so changes, messages or calculations these
            // callbacks record are picked up by the save and send. An exception stops the loop and
            // leaves the later callbacks queued.
            while (_projectMessageCallbacks.TryDequeue(out var action))
            {
                action();
            }

            if (!_projectMessageCallbacks.IsEmpty)
                throw new ExpertEstimationException("Not all Project Message Callbacks were processed.");
        }

        #region Commit Methods

        private ISet<Guid> ProcessCommit()
        {
            // Before-commit callbacks run inside BeginCommit and may add further changes, so it
            // must precede SaveChanges.
            BeginCommit();

            //Persist any changes to disk.
            var dirtyShardIds = SaveChanges();

            // If there are  user privilege changes, publish the message.
            PublishUserPrivilegeMessages();

            // Snapshots taken after the save. Messages are read without being dequeued, and the
            // outer calculations dictionary is copied, so later scheduling on this unit does not
            // change which projects are handed over; the inner per-project dictionaries are the
            // same objects.
            var messages = _messages.ToArray();
            var calculations = new Dictionary<Guid, IDictionary<ScheduledCalculationType, ICalculationContext>>(_calculations);

            //Kick off Long running tasks so we do not block the UI when we Persist.
            ServerTaskHelpers.RunAndCatchExceptions(
                //Publish the mesages.
                () => SendMessages(messages),
                //Schedule any calculations they have been waiting on the UOW to commit.
                _ => ScheduleCalculations(calculations),
                //Handle Failures That Occur.
                task => Log.Error(task.Exception, "[UOW][ProcessCommit] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - SendMessages Failed",
                    Id, CorrelationId, _projectId)
                );
            // Returns once the data is saved, without waiting for the messages or calculations
            // handed to the background task.
            return dirtyShardIds;
        }

        /// <summary>
        /// Commits all changes to the Changed Objects to be persisted.
        /// </summary>
        public void Commit()
        {
            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Commit - Start",
                Id, CorrelationId, _projectId);

            // Stays empty if anything throws before ProcessCommit returns, so after-commit
            // callbacks then get an empty set rather than null.
            ISet<Guid> dirtyShardIds = new HashSet<Guid>();

            // Order is ProjectModified facts, then project message callbacks, then ProcessCommit.
            // The finally block runs Complete even on failure, and an exception thrown by Complete
            // itself does leave Commit.
            try
            {
                //SetLastModifiedDate is a fact of the UOW so unless
                //the Process Last Modified Date Job is the only one using this
                //we cannot set the last modified date.
                if (!SkipSettingLastModifiedDate)
                {
                    SetLastModifiedDateForModifiedProjects();
                }

                ProcessProjectMessageCallbacks();
                dirtyShardIds = ProcessCommit();

                // Reached only when the save succeeded; callbacks receive this flag, and Complete
                // uses it to decide on waiting and undo registration.
                _isCommitted = true;
            }
            //Ignore, this is handled outside of the uow.
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Any other exception is logged and broadcast rather than rethrown; the caller of
                // Commit sees no error from these steps.
                Log.Error(ex, "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Commit - An exception occurred", Id, CorrelationId, _projectId);
                try
                {
                    // The alert text includes the exception message; a failure to send it is only
                    // logged, so control still reaches Complete.
                    _messageSender.SendMessageToAllSubscribers(new ServerAlertMessage($"A unit of Work failed - {ex.Message}", AlertSeverity.Error));
                }
                catch (Exception ex1)
                {
                    Log.Error(ex1, "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Commit - SendServerAlert - An exception occurred", Id, CorrelationId, _projectId);
                }
            }
            finally
            {
                //This is the moment all the changes are visible so run any post commit actions
                Complete(dirtyShardIds);
            }

            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Commit - End",
                Id, CorrelationId, _projectId);
        }

        private void PublishUserPrivilegeMessages()
        {
            // Called only from ProcessCommit after SaveChanges, so privileges are published only
            // once the save has returned.
            if(_publishPrivileges)
                _securityPrivilegePublisher.PublishUserPrivilegeMessages(this);
        }

        private void SetLastModifiedDateForModifiedProjects()
        {
            // Project deletes match on the exact type Project, while the later filters use
            // as-casts and so also accept subclasses.
            var deletedProjectIds = _deletes.Where(i => i.GetType() == typeof(Project)).Select(i=>i.Id).ToHashSet();
            var createdProjectIds = _inserts.Where(i => i.GetType() == typeof(Project) && !deletedProjectIds.Contains(i.Id)).Select(i => i.Id).ToHashSet();
            // Example: updates of Project X and of a one-to-one aggregate with Id Y give facts for
            // X and Y. A new Project Z with a one-to-one insert whose Id is Z gives none, because
            // Z counts as created. A deleted Project W with an updated one-to-one W gives none,
            // because W counts as deleted.
            var modifiedProjectIds = _updates.Where(i => deletedProjectIds.None(dpi => dpi == i.Id) 
                                                            && ((i as OneToOneAggregateOfAProject) != null
                                                            || (i as Project) != null))
                    .Select(u => u.Id).ToHashSet();

            // Inserts of one-to-one aggregates count as modifications only of projects that were
            // neither created nor deleted here; the aggregate's own Id is used as the project id
            // throughout.
            modifiedProjectIds.AddRange(_inserts.Where(i => (i as OneToOneAggregateOfAProject) != null
                                                            && !deletedProjectIds.Contains(i.Id)
                                                            && !createdProjectIds.Contains(i.Id)
                                                            && !modifiedProjectIds.Contains(i.Id))
                                                            .Select(i => i.Id).ToHashSet());
            
                //Record Project Deletes as Modifications for all of the Aggregates Removed.
            modifiedProjectIds.AddRange(_deletes.Where(i => (i as OneToOneAggregateOfAProject) != null
                                                         && !deletedProjectIds.Contains(i.Id)
                                                         && !modifiedProjectIds.Contains(i.Id)
                                                         ).Select(i => i.Id).ToHashSet());

            // One fact per distinct id, raised before callbacks and the save run.
            modifiedProjectIds.ForEach(pi => DomainFacts.Raise (new ProjectModified(pi)));
        }

        private void BeginCommit()
        {
            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - BeginCommit",
                Id, CorrelationId, _projectId);

            //Lets Do something before commit.
            while (_callbacksBeforeCommit.TryDequeue(out var action))
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Log.Error(ex,
                        "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] An exception was thrown in a before commit callback.",
                        Id, CorrelationId, _projectId);

                    // A throwing callback is logged and rethrown, aborting the commit before any
                    // save; callbacks behind it stay queued.
                    throw;
                }
            }
            // Throws only if a callback was queued from another thread after the loop ended.
            if (!_callbacksBeforeCommit.IsEmpty)
                throw new ExpertEstimationException("Not all Callbacks Before Commit were processed.");

            //Find out all the Projects that were changed.
            var deletedProjectIds = _deletes.Where(i => i.GetType() == typeof(Project)).Select(i => i.Id);
            // deletedProjectIds is a lazy query, so it is re-enumerated from _deletes for each
            // insert tested here and again when it is added below.
            var createdProjectIds = _inserts.Where(i => i.GetType() == typeof(Project) && !deletedProjectIds.Contains(i.Id))
                .Select(i => i.Id);
            //No need to boost interest in inserts, just the updates. Insert will bring everything in one shot.
            var modifiedProjectIds =
                _updates.Where(i => !i.GetType().IsAssignableTo<IShard>())
                    .Select(i => i.Id)
                    .ToHashSet();


            // The interest set holds the ids of every non-shard update, of any aggregate type,
            // plus deleted and created Project ids; duplicates collapse in the set.
            modifiedProjectIds.AddRange(deletedProjectIds);
            modifiedProjectIds.AddRange(createdProjectIds);

            // Each id in the copy gets its own subscription entry, even if the constructor already
            // subscribed to it.
            var projectIdsToInterestBump = modifiedProjectIds.ToHashSet();
            //Increase Interest on the Modified Projects.
            RegisterProjectInterests(projectIdsToInterestBump);
        }

        private void RegisterProjectInterests(IEnumerable<Guid> projectIds)
        {
            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - RegisterProjectInterests",
                Id, CorrelationId, _projectId);
            foreach (var id in projectIds)
            {
                // Every call pushes a new entry, so a project subscribed twice is also
                // unsubscribed twice.
                _recordedInterest.Push(new Tuple<Guid, Guid>(_interestSubscriptionManager.SubscribeToProject(id), id));
            }
        }

        private void UnregisterAllProjectInterests()
        {
            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - UnregisterAllProjectInterests",
                Id, CorrelationId, _projectId);
            // Pops in the reverse order of subscription.
            while (_recordedInterest.TryPop(out var interest))
            {
                _interestSubscriptionManager.UnsubscribeFromProject(interest.Item1,interest.Item2);
            }
            // Throws only if another thread pushed an interest after the loop ended.
            if (!_recordedInterest.IsEmpty)
                throw new ExpertEstimationException("Not all Recorded Interests were unsubcribed.");
        }

        /// <summary>
        /// Gets or creates calculation context.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="calculationType">Type of the calculation.</param>
        /// <param name="continuation">if set to <c>true</c> [continuation].</param>
        /// <param name="wasCreated"></param>
        /// <returns></returns>
        private ICalculationContext GetOrCreateCalculationContext(Guid projectId, ScheduledCalculationType calculationType, bool continuation, out bool wasCreated)
        {
            // wasCreated is true when either the project entry or the type entry is added; a new
            // project entry always leads to a new type entry unless the type is None.
            wasCreated = false;

            if (!_calculations.ContainsKey(projectId))
            {
                Log.Debug(
                    "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - UoW Adding CalculationContext for {ProjectId}",
                    Id, CorrelationId, _projectId, projectId);
                _calculations.TryAdd(projectId, new Dictionary<ScheduledCalculationType, ICalculationContext>());
                wasCreated = true;
                // Raised once per project for the first calculation request in this unit,
                // including a request for None.
                DomainFacts.Raise(new CalculationContextCreated(projectId));
            }

            // None still creates the project entry and raises the fact, but yields no context, so
            // the callers return false.
            if (calculationType == ScheduledCalculationType.None)
            {
                return null;
            }

            var projectCalculationQueue = _calculations[projectId];

            if (!projectCalculationQueue.ContainsKey(calculationType))
            {
                var isDeferred = false;
                // Continuation contexts are never deferred; otherwise the type's IsDeferred result
                // decides.
                if (!continuation)
                {
                    isDeferred = calculationType.IsDeferred();
                }
                Log.Debug(
                    "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Add Calculation Type {CalculationType} to context for Project {ProjectId}.",
                    Id, CorrelationId, _projectId, calculationType.ToDescription(), projectId);

                projectCalculationQueue.Add(calculationType, new CalculationContext(isDeferred));
                wasCreated = true;
            }

            return projectCalculationQueue[calculationType];
        }
        #endregion

        #region Save Methods
        /// <summary>
        /// Saves all changes in this UnitOfWork
        /// </summary>
        private ISet<Guid> SaveChanges()
        {
            // With nothing inserted, updated or deleted, ProcessShards is skipped and the save
            // signal is left alone. Shards flagged through RegisterShardChanged or ShardChanged
            // are therefore written only when their owner was passed to Update.
            if (_inserts.Count == 0 && _updates.Count == 0 && _deletes.Count == 0)
            {
                return new HashSet<Guid>();
            }

            // Reset before any work, so a committed unit's Complete waits until DoSaveChanges sets
            // the signal again.
            _saveEvent.Reset();

            // Must run before the snapshots below, because it pushes shard inserts, updates and
            // deletes onto the same stacks.
            var dirtyShardIds = ProcessShards();
            // An aggregate both added and deleted in this unit is not inserted; its key still goes
            // out among the deletes.
            var inserts = _inserts.Where(i => !_deletes.Contains(i)).ToArray();
            var updates = _updates.ToArray();

            // Aggregate deletes become keys and are joined by the shard delete keys recorded in
            // _deleteShards.
            var deletes = _deletes.Select(a => new AggregateKey(a)).Concat(_deleteShards.Values).ToArray();

            // A new session is taken from the factory for each save.
            DoSaveChanges(_sessionFactory(), inserts, updates, deletes);

            return dirtyShardIds;
        }

        private ISet<Guid> ProcessShards()
        {
            // Returns the ids of shards inserted or updated; removed shards are not included.
            var updateShardIds = new HashSet<Guid>();

            //If the shards were added we need to update the shardtypesbyid collection.
            foreach (var aggregate in _inserts.Where(i => !_deletes.Contains(i)).ToArray())
            {
                // Every shard of a newly added owner is pushed as an insert and registered in
                // ShardTypesById.
                var owner = aggregate as IShardOwner;
                if (owner != null)
                {
                    var shards = owner.GetConcurrentDictionaryOfShardsById();
                    var shardTypes = owner.ShardTypesById;
                    // Pushing onto _inserts here does not disturb the outer loop, which runs over
                    // an array taken before the first push.
                    foreach (var insert in shards)
                    {
                        _inserts.Push(insert.Value);
                        shardTypes[insert.Key] = new SerializableType(insert.Value.GetType());
                        updateShardIds.Add(insert.Key);
                    }
                }
            }

            //If the shards were removed we need to update the shardtypesbyid collectiona and flag the shard to be deleted in the database.
            foreach (var aggregate in _updates.ToArray())
            {
                var owner = aggregate as IShardOwner;
                if (owner != null)
                {
                    var shards = owner.GetConcurrentDictionaryOfShardsById();
                    var shardTypes = owner.ShardTypesById;
                    //Collect the currently known shards so we can look at which shard types the owner has that we do not know about.
                    //We don't have to save the known shards separately because we modify the AggregateOwner so we know that saving the
                    //AggreagteOwner saves the Shard State.  We only need to worry about adding and deleting shards.
                    var currentShardTypesById = new Dictionary<Guid, SerializableType>();

                    // Example: ShardTypesById holds A and B, and the owner now has shards A
                    // (flagged dirty) and C. A is pushed as an update, C as an insert and added to
                    // the map, and B's key goes to _deleteShards as B leaves the map. The returned
                    // set gains A and C.
                    foreach (var shard in shards)
                    {
                        if (!shardTypes.ContainsKey(shard.Key))
                        {
                            _inserts.Push(shard.Value);
                            shardTypes[shard.Key] = new SerializableType(shard.Value.GetType());
                            updateShardIds.Add(shard.Key);
                        }
                        else if (_dirtyShards.ContainsKey(new Tuple<Guid, Type>(shard.Key, shard.Value.GetType())))
                        {
                            // A known shard is written only when flagged in _dirtyShards;
                            // unflagged known shards are not pushed.
                            _updates.Push(shard.Value);
                            updateShardIds.Add(shard.Key);
                        }
                        currentShardTypesById[shard.Key] = new SerializableType(shard.Value.GetType());
                    }

                    // ToArray is needed because entries are removed from shardTypes inside the
                    // loop.
                    foreach (var shard in shardTypes.Where(s => !currentShardTypesById.ContainsKey(s.Key)).ToArray())
                    {
                        var key = new AggregateKey(shard.Value.Type, shard.Key);
                        _deleteShards.TryAddOrTryUpdate(new Tuple<Guid, Type>(key.Id, key.Type), key);
                        shardTypes.Remove(shard.Key);
                    }
                }
            }

            //If an Entire Aggregate is deleted we need to delete all of the shards as well.
            foreach (var aggregate in _deletes.ToArray())
            {
                // Deleting an owner deletes all of its current shards; their ids are not added to
                // the returned set.
                var owner = aggregate as IShardOwner;
                if (owner != null)
                {
                    var shards = owner.GetConcurrentDictionaryOfShardsById();
                    var shardTypes = owner.ShardTypesById;
                    foreach (var shard in shards)
                    {
                        _deletes.Push(shard.Value);
                        shardTypes.Remove(shard.Key);
                    }
                }
            }
            return updateShardIds;
        }

        private void DoSaveChanges(ISession session, IIdentifiable[] inserts, IIdentifiable[] updates, AggregateKey[] deletes)
        {
            // The timed operation logs start and completion at Debug and a Warning if it runs past
            // its limit; the trailing values fill the unit id, correlation and project
            // placeholders.
            using (Log.Logger.BeginTimedOperation(nameof(DoSaveChanges), null, LogEventLevel.Debug, null, LogEventLevel.Warning,
                "Beginning operation {TimedOperationId}: {TimedOperationDescription} [UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}]",
                "Completed operation {TimedOperationId}: {TimedOperationDescription} in {TimedOperationElapsed} ({TimedOperationElapsedInMs} ms) [UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}]",
                "Operation {TimedOperationId}: {TimedOperationDescription} exceeded the limit of {WarningLimit} by completing in {TimedOperationElapsed}  ({TimedOperationElapsedInMs} ms)",
                    Id, CorrelationId, _projectId))
            {
                try
                {
                    Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - DoSaveChanges - Inside _saveLock lock",
                        Id, CorrelationId, _projectId);
                    // The transaction object is disposed when this block ends, whether or not
                    // CommitTransaction was reached.
                    using (session.BeginTransaction())
                    {
                        Log.Verbose("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - DoSaveChanges - Adding {InsertCount} records", Id,
                            CorrelationId, _projectId, inserts.Length);
                        Log.Verbose("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - DoSaveChanges - Updating {UpdateCount} records", Id,
                            CorrelationId, _projectId, updates.Length);
                        // Deletes are grouped by type into a map from type to id array: keys
                        // (T,1), (U,2) and (T,3) become T→[1,3] and U→[2].
                        Log.Verbose("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - DoSaveChanges - Deleting {DeleteCount} records", Id,
                            CorrelationId, _projectId, deletes.Length);
                        //Group the deletes together by Type.
                        var result = session.Persist(inserts, updates,
                            deletes.GroupBy(d => d.Type).ToDictionaryWithCapacity(d => d.Key, d => d.Select(del => del.Id).ToArray()));
                        Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - DoSaveChanges - Committing transaction", Id,
                            CorrelationId, _projectId);
                        session.CommitTransaction();
                        Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - DoSaveChanges - Transaction (Data Persisted: {DataPersisted:n0} bytes)", Id,
                            CorrelationId, _projectId, result.DataPersisted);
                    }
                }
                catch (Exception ex)
                {
                    // The signal is set so that any waiter in Complete is released on failure as
                    // well.
                    _saveEvent.Set();
                    Log.Error(ex, "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - DoSaveChanges - An error occurred wile Saving UnitOfWork Changes.", Id, CorrelationId, _projectId);
                    // The exception reaches Commit, which leaves _isCommitted false and reports
                    // the failure.
                    throw;
                }
                finally
                {
                    _saveEvent.Set();
                }
            }
        }

        /// <summary>
        /// Sends the messages to all Subscribers asynchronously because it was taking around 800-900 ms just for these to finish.
        /// </summary>
        /// <param name="messages"></param>
        private void SendMessages(Message[] messages)
        {
            // Guarded so the list of message type names is built only when Verbose logging is on.
            if (Log.IsEnabled(LogEventLevel.Verbose))
            {
                Log.Verbose("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Sending the following {MessageSendCount} messages to subscribers ({SentMessageTypes})",
                    Id, CorrelationId, _projectId, messages.Length, String.Join(",", messages.Select(m => m.GetType().Name).ToArray()));
            }
            // Runs on the background path started by ProcessCommit, after the save has completed.
            _messageSender.SendMessagesToAllSubscribers(messages);
            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Finished sending {MessageCount} messages.",
                    Id, CorrelationId, _projectId, messages.Length);
        }
        #endregion

        private void ScheduleCalculations(IDictionary<Guid, IDictionary<ScheduledCalculationType, ICalculationContext>> scheduledCalcsByProjectId)
        {
            //If calculations are suppressed there is nothing to schedule.
            if (SuppressCalculations)
            {
                return;
            }
            Log.Debug(
                "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - ScheduleCalculations",
                Id, CorrelationId, _projectId);
            // One Schedule call per project, passing that project's contexts by type and this
            // unit's Id.
            foreach (var projectScheduledCalculation in scheduledCalcsByProjectId)
            {
                _calculationScheduler.Schedule(projectScheduledCalculation.Key, projectScheduledCalculation.Value,Id);
            }
        }

		/// <summary>
		/// Called when the [unit of work is completed].
		/// </summary>
        /// <exception cref="ExpertEstimationException">Not all Project Message Callbacks were processed.</exception>
        private void Complete(ISet<Guid> dirtyShardIds)
        {
            // Runs from Commit's finally block and from every Dispose, so it can run more than
            // once for one unit.
            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Complete - Start",
                Id, CorrelationId, _projectId);
            if (_isCommitted)
            {
                // Waits only when the unit committed. A null result is treated as the event having
                // been closed and throws before any after-commit callback runs.
                var waitResult = _saveEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                    Log.Warning(
                        "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Complete - Waiting on Save Event (Iterations: {Iterations}, Time Waiting: {TimeWaiting} )",
                        Id, CorrelationId, _projectId, waitCount, timeSpan), null, 1000);
                if (waitResult == null)
                {
                    throw new ExpertEstimationException("The Save event was not able to be acquired because it was already closed.");
                }
            }

            while (_callbacksAfterCommit.TryDequeue(out var commit))
            {
                try
                {
                    // dirtyShardIds is the set from the save when Complete is reached from Commit,
                    // empty if the save did not finish, and null when it is reached from Dispose.
                    commit(_isCommitted, dirtyShardIds);
                }
                catch (Exception ex)
                {
                    Log.Error(ex,
                        "[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Complete - An exception was thrown in a after commit callback.",
                        Id, CorrelationId, _projectId);

                    // Rethrowing skips the remaining callbacks and the interest release for this
                    // call; a later Dispose runs Complete again and continues from the next queued
                    // callback.
                    throw;
                }
            }
            if (!_callbacksAfterCommit.IsEmpty)
                throw new ExpertEstimationException("Not all Project Message Callbacks were processed.");
           
            // Releases both the constructor's subscription and those added in BeginCommit.
            UnregisterAllProjectInterests();

            if (_isCommitted)
            {
                // Only committed units offer their operation to the undo manager.
                RegisterUndoableOperation();
            }

            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - Complete - End",
                Id, CorrelationId, _projectId);
        }

        private void RegisterUndoableOperation()
        {
            // Reading IsValueCreated does not create the operation, so an unused one is never
            // built here.
            if(!_undoableOperation.IsValueCreated) return;
            Log.Debug("[UOW] [Id:{UnitOfWorkId}, ParentId:{ParentUnitOfWorkId}, ProjectId:{ProjectId}] - RegisterUndoableOperation - Adding",
                Id, CorrelationId, _projectId);
            _undoableOperationManager.Add(_undoableOperation.Value);
        }
    }
}
