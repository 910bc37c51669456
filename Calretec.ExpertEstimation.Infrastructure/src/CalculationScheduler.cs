/*
 * Collects calculation requests per project, merges them into the project's persisted pending
 * calculations, and runs the next calculation type for each project on a background task. Schedule
 * queues a request behind an event used as a lock, then starts a throttled pass that drains the
 * whole queue, groups the requests by project and picks the lowest non-deferred calculation type.
 * A shared dictionary, guarded by its own lock, holds one ProjectScheduledCalculationContext per
 * project; a request of the same or a lower type cancels and replaces that context, while a higher
 * type leaves it running. Each calculation runs its matching calculators in a separate lifetime
 * scope and unit of work, trims the finished work from the persisted aggregate, commits, and
 * raises domain facts for start, persistence, completion, error, deferral and project completion.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using Serilog;
using Serilog.Events;

namespace Calretec.ExpertEstimation.Infrastructure
{
    /// <summary>
    /// One instance's queue, context dictionary and sequence counter are shared by every Schedule
    /// call and every background pass started on it, so all access to them goes through the locks,
    /// the event or Interlocked.
    /// </summary>
    public class CalculationScheduler : ICalculationScheduler
    {
        /// <summary>
        /// One Schedule call's request, held in the queue until a processing pass drains it.
        /// </summary>
        private class CalculationScheduleDetailsModel
        {
            public IDictionary<ScheduledCalculationType, ICalculationContext> Calculations { get; set; }
            /// <summary>
            /// Within a project's batch, the value from the last queued request becomes the
            /// correlation ID of the calculation that is started.
            /// </summary>
            public Guid UnitOfWorkId { get; set; }
            public Guid ProjectId { get; set; }
        }

        /// <summary>
        /// Message templates for the timed operations around each calculator run and around the
        /// commit: begin, completed, and exceeded-limit.
        /// </summary>
        private const string TimedOperationBeginMessage = "[CS] Beginning operation {TimedOperationId}: {TimedOperationDescription}";
        private const string TimedOperationCompletedMessage = "[CS] Completed operation {TimedOperationId}: {TimedOperationDescription} in {TimedOperationElapsed} ({TimedOperationElapsedInMs} ms)";
        private const string TimedOperationExceededMessage = "Operation {TimedOperationId}: {TimedOperationDescription} exceeded the limit of {WarningLimit} by completing in {TimedOperationElapsed}  ({TimedOperationElapsedInMs} ms)";

        /// <summary>
        /// Needed on top of the ConcurrentDictionary because the processing pass does a read, a
        /// compare and a replace that must happen as one step; GetCalculationStatus and
        /// RemoveProjectFromCalculationContexts take the same lock so they see either the old or
        /// the new context, never a half-updated state.
        /// </summary>
        private readonly object _projectCalculationContextsLock = new object();

        /// <summary>
        /// Root scope from which every calculation, merge and project-result read opens its own
        /// child lifetime scope.
        /// </summary>
        private readonly ILifetimeScope _lifetimeScope;
        /// <summary>
        /// Requests wait here between Schedule and the next processing pass; a pass takes all of
        /// them at once rather than one at a time.
        /// </summary>
        private readonly ConcurrentQueue<CalculationScheduleDetailsModel> _scheduleQueue = new ConcurrentQueue<CalculationScheduleDetailsModel>();
        /// <summary>
        /// Created signaled, so the first WaitOne passes at once; each WaitOne resets it and the
        /// matching Set reopens it, which makes it a mutual-exclusion gate between enqueuing in
        /// Schedule and draining in GetCalculationStatus's sibling
        /// GetCalculationScheduleDetailsModelsForBatch.
        /// </summary>
        private readonly AutoResetEvent _scheduleEvent = new AutoResetEvent(true);
        /// <summary>
        /// A Schedule call that finds a pass running waits for it without a time limit: its request
        /// is already queued, and a call that gave up would leave it there until some later call.
        /// </summary>
        private readonly Throttle _processingQueueThrottle = new Throttle(timeout: Timeout.Infinite);

        /// <summary>
        /// Keyed by project ID; holds the context of the calculation currently started for that
        /// project and is emptied per project when that calculation finishes.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ProjectScheduledCalculationContext> _projectCalculationContexts;
        /// <summary>
        /// Incremented with Interlocked, so concurrent calculations each get a distinct, increasing
        /// number to stamp on their facts.
        /// </summary>
        private long _sequenceNumber;

        public CalculationScheduler(ILifetimeScope lifetimeScope)
        {
            _lifetimeScope = lifetimeScope;
            _projectCalculationContexts = new ConcurrentDictionary<Guid, ProjectScheduledCalculationContext>();
        }

        /// <summary>
        /// Returns once the request is queued and the processing pass has been handed off; the
        /// calculation itself runs later on a background task.
        /// </summary>
        public void Schedule(Guid projectId,
                             IDictionary<ScheduledCalculationType, ICalculationContext> calculations,
                             Guid unitOfWorkId)
        {
            try
            {
                // The wait helper gets a one-second interval and a callback that logs a warning
                // with the iteration count and time spent waiting; a null result is treated as the
                // event being closed.
                if (_scheduleEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                                                         {
                                                             Log.Warning("[ACS] - Schedule - Waiting on Schedule Queue Event (Iterations: {iterations}, Time Waiting {TimeWaiting})", waitCount, timeSpan);
                                                         },
                                                         null,
                                                         (int)TimeSpan.FromSeconds(1).TotalMilliseconds) == null)
                {
                    throw new ExpertEstimationException("The Schedule Queue event was not able to be acquired because it was already closed.");
                }

                // Only enqueues here; merging and choosing what to run are left to the processing
                // pass so that several requests for one project can be combined.
                _scheduleQueue.Enqueue(new CalculationScheduleDetailsModel
                {
                    Calculations = calculations,
                    ProjectId = projectId,
                    UnitOfWorkId = unitOfWorkId
                });
            }
            finally
            {
                // Reopens the gate in finally so that an exception while queuing does not leave
                // every later Schedule call and drain blocked.
                _scheduleEvent.Set();
            }

            // Every call starts a pass through the throttle; passes therefore run one at a time,
            // and a pass may find the queue already emptied by an earlier one.
            ServerTaskHelpers.RunAndCatchExceptions(() =>
                                                    {
                                                        _processingQueueThrottle.Limit(ProcessScheduleQueue);
                                                    });
        }

        private void ProcessScheduleQueue()
        {
            // Takes every queued request, including ones queued by other Schedule calls since the
            // last pass.
            var models = GetCalculationScheduleDetailsModelsForBatch();
            Log.Debug("[ACS] Processing Calculation Queue (Processing Batch Size: {QueueSize})", models.Length);

            // An empty batch happens, for example, when a pass started by an earlier Schedule call
            // already drained this call's request.
            if (models.Length == 0)
            {
                return;
            }

            // GroupBy keeps queue order inside each group, so the last element of a group is the
            // most recently queued request for that project.
            foreach (var modelGroup in models.GroupBy(model => model.ProjectId))
            {
                Guid projectId = modelGroup.Key;
                // The group is never empty, so the Guid.Empty fallback is not reached here.
                var lastUnitOfWorkId = modelGroup.LastOrDefault()?.UnitOfWorkId ?? Guid.Empty;

                var modelsInGroup = modelGroup.ToArray();
                // Combines the batch's dictionaries with the persisted pending calculations and
                // commits the result, so a request skipped below is still recorded in the
                // aggregate.
                var correlatedCalculations = MergeCalculationContexts(modelGroup.Key, modelsInGroup.Select(calcModel => calcModel.Calculations).ToArray());

                // Example: merged types 1 and 2 deferred, 3 not deferred, 4 deferred gives
                // deferral facts for 1 and 2 and returns 3.
                var calcType = GetNextCalculationType(projectId, correlatedCalculations);
                if (calcType == ScheduledCalculationType.UndefinedCalculator)
                {
                    // Nothing runnable remains for the project, so it is reported as calculated
                    // and no context is created.
                    RaiseCalculationsComplete(projectId);
                    continue;
                }

                ProjectScheduledCalculationContext scheduledCalculationContext;
                ProjectScheduledCalculationContext contextToCancel = null;
                // The lookup, the type comparison and the replacement happen under one lock so two
                // passes cannot both replace the same project's context.
                lock (_projectCalculationContextsLock)
                {
                    if (_projectCalculationContexts.TryGetValue(projectId, out scheduledCalculationContext))
                    {
                        // Lower enum values run first. Example: running type 3, new type 5 keeps
                        // the running calculation; new type 3 or 2 cancels it and starts over at
                        // the new type.
                        if (calcType > scheduledCalculationContext.CurrentCalculationType)
                        {
                            // Leaving the lock block through continue releases the lock; the
                            // request stays in the persisted aggregate from the merge above.
                            continue;
                        }

                        // The old context is remembered so it can be cancelled after the lock is
                        // released.
                        contextToCancel = scheduledCalculationContext;
                        scheduledCalculationContext = InitializeProjectCalculationContext(projectId, calcType, correlatedCalculations);
                        _projectCalculationContexts[projectId] = scheduledCalculationContext;
                    }
                    else
                    {
                        // The TryAdd succeeds because the absence check and the add are both under
                        // the lock, and every other add also takes it.
                        scheduledCalculationContext = InitializeProjectCalculationContext(projectId, calcType, correlatedCalculations);
                        _projectCalculationContexts.TryAdd(projectId, scheduledCalculationContext);
                    }
                }

                // Cancelling after the lock is released keeps the cancellation work out of the
                // locked section; the new context's ID is passed to the old one's CancelTask.
                contextToCancel?.CancelTask(scheduledCalculationContext.Id);

                // Runs in the background; the continuation, executed synchronously on completion,
                // disposes the context whether the calculation finished, was cancelled or threw.
                ServerTaskHelpers.RunAndCatchExceptions(() =>
                                                        {
                                                            InvokeCalculations(scheduledCalculationContext, lastUnitOfWorkId);
                                                        },
                                                        _ =>
                                                        {
                                                            scheduledCalculationContext.Dispose();
                                                            return;
                                                        },
                                                        null,
                                                        TaskContinuationOptions.ExecuteSynchronously);
            }
        }

        /// <summary>
        /// Returns a snapshot of the queue and empties it while holding the same gate Schedule
        /// uses.
        /// </summary>
        private CalculationScheduleDetailsModel[] GetCalculationScheduleDetailsModelsForBatch()
        {
            try
            {
                if (_scheduleEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                                                         {
                                                             Log.Warning("[ACS] - Schedule - Waiting on Schedule Queue Event (Iterations: {iterations}, Time Waiting {TimeWaiting})", waitCount, timeSpan);
                                                         },
                                                         null,
                                                         (int)TimeSpan.FromSeconds(1).TotalMilliseconds) == null)
                {
                    throw new ExpertEstimationException("The Schedule Queue event was not able to be acquired because it was already closed.");
                }

                // ToArray followed by Clear is not atomic on ConcurrentQueue; the gate keeps
                // Schedule from enqueuing between them, which would drop that request.
                var models = _scheduleQueue.ToArray();
                _scheduleQueue.Clear();

                return models;
            }
            finally
            {
                _scheduleEvent.Set();
            }
        }

        /// <summary>
        /// A project with no context in the dictionary is reported as Ready with
        /// UndefinedCalculator, including a project whose calculation has finished its calculators
        /// but is still committing.
        /// </summary>
        public ProjectCalculationStatusDto GetCalculationStatus(Guid projectId)
        {
            lock (_projectCalculationContextsLock)
            {
                return _projectCalculationContexts.TryGetValue(projectId, out var context)
                           ? new ProjectCalculationStatusDto
                             {
                                 CalculationStatus = context.CalculationStatus,
                                 ScheduledCalculationType = context.CurrentCalculationType
                             }
                           : new ProjectCalculationStatusDto
                             {
                                 CalculationStatus = CalculationStatus.Ready,
                                 ScheduledCalculationType = ScheduledCalculationType.UndefinedCalculator
                             };
            }
        }

        /// <summary>
        /// Always starts in the Calculating status.
        /// </summary>
        private ProjectScheduledCalculationContext InitializeProjectCalculationContext(Guid projectId,
                                                                                       ScheduledCalculationType nextCalculationType,
                                                                                       IDictionary<ScheduledCalculationType, ICalculationContext> calculations)
        {
            // calculations always contains nextCalculationType here because GetNextCalculationType
            // picked it from the same dictionary. A project that has not been calculated yet gets
            // a context without the merged per-type calculation context.
            return IsProjectCalculated(projectId)
                       ? new ProjectScheduledCalculationContext(projectId, nextCalculationType, calculations[nextCalculationType], CalculationStatus.Calculating)
                       : new ProjectScheduledCalculationContext(projectId, nextCalculationType, CalculationStatus.Calculating);
        }

        /// <summary>
        /// Raises deferral facts for the deferred types that sort before the first non-deferred one
        /// and returns the lowest non-deferred type. An empty dictionary gives UndefinedCalculator
        /// and raises nothing; an all-deferred dictionary raises facts for every type and also
        /// gives UndefinedCalculator.
        /// </summary>
        private ScheduledCalculationType GetNextCalculationType(Guid projectId,
                                                                IDictionary<ScheduledCalculationType, ICalculationContext> calculations)
        {
            // TakeWhile stops at the first non-deferred type, so deferred types ordered after it
            // are not reported.
            var undeferredCalculationTypesPendingCalculation = calculations.OrderBy(c => c.Key)
                                                                           .TakeWhile(c => c.Value.IsDeferred)
                                                                           .Select(c => c.Key)
                                                                           .ToArray();

            if (undeferredCalculationTypesPendingCalculation.Any())
            {
                RaiseCalculationDeferred(projectId, undeferredCalculationTypesPendingCalculation);
            }

            var calculationsWithUndeferredContext = calculations.Where(c => !c.Value.IsDeferred).ToArray();

            // Equivalent to the first non-deferred key in the sorted order used above.
            return calculationsWithUndeferredContext.None()
                       ? ScheduledCalculationType.UndefinedCalculator
                       : calculationsWithUndeferredContext.Min(c => c.Key);
        }

        /// <summary>
        /// Runs the action inside the current unit of work when one exists, otherwise inside a
        /// temporary one; a null action does nothing.
        /// </summary>
        private void RunInUnitOfWork(Action actionToRun)
        {
            if (actionToRun == null)
            {
                return;
            }

            // A component context already being present means a unit of work is already in place
            // for the raised facts.
            if (UnitOfWork.GetComponentContext() != null)
            {
                actionToRun();
                return;
            }

            // The temporary scope and its resolved IUnitOfWork are disposed when the action
            // returns or throws.
            using (var scope = _lifetimeScope.BeginLifetimeScope())
            {
                scope.Resolve<IUnitOfWork>();

                actionToRun();
            }
        }

        /// <summary>
        /// Raises one CalculationDeferred fact per type, in the order given.
        /// </summary>
        private void RaiseCalculationDeferred(Guid projectId, ScheduledCalculationType[] calculationTypes)
        {
            RunInUnitOfWork(() =>
                            {
                                foreach (var calculationType in calculationTypes)
                                {
                                    DomainFacts.Raise(new CalculationDeferred(projectId, calculationType));
                                }
                            });
        }

        /// <summary>
        /// Raised when a project's merged pending calculations have no runnable type left.
        /// </summary>
        private void RaiseCalculationsComplete(Guid projectId)
        {
            RunInUnitOfWork(() =>
                            {
                                DomainFacts.Raise(new ProjectCalculated(projectId));
                            });
        }

        /// <summary>
        /// A context cancelled before its task starts is skipped entirely; no facts are raised and
        /// nothing is removed from the aggregate.
        /// </summary>
        private void InvokeCalculations(ProjectScheduledCalculationContext context, Guid correlationId)
        {
            if (context.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            try
            {
                // Decrement is in finally so the concurrent-calculation counter stays balanced
                // when the calculation throws.
                PerformanceCounters.IncrementCounter(ExpertEstimationPerformanceCounterType.ConcurrentCalculationsCount);
                InvokeCalculationsInIsolation(context, correlationId);
            }
            finally
            {
                PerformanceCounters.DecrementCounter(ExpertEstimationPerformanceCounterType.ConcurrentCalculationsCount);
            }
        }

        /// <summary>
        /// Runs in two phases: first the calculators and the trimming of the persisted pending
        /// work, then, if not cancelled, the commit. Errors in either phase are logged and raised
        /// as CalculationError rather than rethrown.
        /// </summary>
        private void InvokeCalculationsInIsolation(ProjectScheduledCalculationContext context,
                                                   Guid correlationId)
        {
            using (var scope = _lifetimeScope.BeginLifetimeScope())
            {
                var unitOfWork = scope.Resolve<IUnitOfWork>();
                // Saves are not deferred and the last-modified date is left alone; the context and
                // correlation ID travel with the unit of work to code that reads them from it.
                unitOfWork.DeferSave = false;
                unitOfWork.SkipSettingLastModifiedDate = true;
                unitOfWork.CalculationContext = context;
                unitOfWork.CorrelationId = correlationId;
                unitOfWork.ScheduleCalculation(context.ProjectId, ScheduledCalculationType.UndefinedCalculator);

                // Taken once per calculation so the Started, PersistenceStarted and Completed
                // facts of one run share a number listeners can match.
                long calculationStartSequenceNumber = Interlocked.Increment(ref _sequenceNumber);
                try
                {
                    // A calculator can declare several calculation types in its metadata; every
                    // calculator listing the current type runs, in the order they were resolved.
                    var calculators = scope.Resolve<IEnumerable<Meta<IDoCalculations, CalculateMetadata>>>()
                                           .Where(p => p.Metadata.ScheduledCalculationType.Contains(context.CurrentCalculationType))
                                           .ToArray();

                    // The exception is caught by the general catch below, so a missing calculator
                    // removes the pending work and raises CalculationError.
                    if (calculators.None())
                    {
                        throw new ExpertEstimationException($"Calculator missing for Calculator {context.CurrentCalculationType}");
                    }

                    Log.Verbose("[CS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] [Project Id:{projectId}] - InvokeCalculationsInIsolation - Calculation {calculationType} Starting",
                                unitOfWork.Id,
                                unitOfWork.CorrelationId,
                                context.ProjectId,
                                context.CurrentCalculationType.ToString());
                    DomainFacts.Raise(new CalculationStarted(context.ProjectId, context.CurrentCalculationType, calculationStartSequenceNumber));

                    // Cancellation is checked before and after each calculator; a running
                    // calculator is not interrupted here.
                    foreach (var calculator in calculators)
                    {
                        if (context.CancellationToken.IsCancellationRequested)
                        {
                            Log.Warning("[CS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] [Project Id:{projectId}] - InvokeCalculationsInIsolation - Calculation {calculationType} has been cancelled before running",
                                        unitOfWork.Id,
                                        unitOfWork.CorrelationId,
                                        context.ProjectId,
                                        context.CurrentCalculationType.ToString());
                            break;
                        }

                        Log.Verbose("[CS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] [Project Id:{projectId}] - InvokeCalculationsInIsolation - Calculation {calculationType}",
                                    unitOfWork.Id,
                                    unitOfWork.CorrelationId,
                                    context.ProjectId,
                                    context.CurrentCalculationType.ToString());

                        using (Log.Logger.BeginTimedOperation("InvokeCalculationsInIsolation - Calculation",
                                                              null,
                                                              LogEventLevel.Verbose,
                                                              null,
                                                              LogEventLevel.Warning,
                                                              TimedOperationBeginMessage,
                                                              TimedOperationCompletedMessage,
                                                              TimedOperationExceededMessage))
                        {
                            calculator.Value.Calculate(context);

                            if (context.CancellationToken.IsCancellationRequested)
                            {
                                Log.Warning("[CS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] [Project Id:{projectId}] - InvokeCalculationsInIsolation - Calculation {calculationType} has been cancelled during calculation",
                                            unitOfWork.Id,
                                            unitOfWork.CorrelationId,
                                            context.ProjectId,
                                            context.CurrentCalculationType.ToString());
                                break;
                            }
                        }
                    }

                    // Also reached after a cancellation break, but the method returns early when
                    // the token is cancelled, so cancelled work stays pending in the aggregate.
                    RemoveScheduledCalculationFromRepository(context.ProjectId, correlationId, context);
                }
                catch (OperationCanceledException exception)
                {
                    // Only logged: the pending work is not removed and no error fact is raised.
                    Log.Warning(exception,
                                "[CS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] [Project Id:{projectId}] - InvokeCalculationsInIsolation - Calculation {calculationType} has been cancelled after calculation but before persistence",
                                unitOfWork.Id,
                                unitOfWork.CorrelationId,
                                context.ProjectId,
                                context.CurrentCalculationType.ToString());
                }
                catch (Exception ex)
                {
                    // Removes the pending work even though the calculation failed, so the same
                    // request is not retried from the aggregate.
                    RemoveScheduledCalculationFromRepository(context.ProjectId, correlationId, context);
                    DomainFacts.Raise<CalculationError>(new CalculationError(context.ProjectId, context.CurrentCalculationType));
                    Log.Error(ex,
                              "[CS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] [Project Id:{projectId}] - InvokeCalculationsInIsolation - An error occurred while performing calculation {calculationType}",
                              unitOfWork.Id,
                              unitOfWork.CorrelationId,
                              context.ProjectId,
                              context.CurrentCalculationType.ToString());
                }
                finally
                {
                    // Runs on every path, before the commit, so the project's status reads Ready
                    // while the commit below is still in progress.
                    RemoveProjectFromCalculationContexts(context.ProjectId, correlationId, context);
                }

                try
                {
                    // Runs after the error catch as well: unless cancelled, the unit of work still
                    // commits, which persists the removal made in that catch.
                    if (!context.CancellationToken.IsCancellationRequested)
                    {
                        Log.Debug("[CS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] [Project Id:{projectId}] - InvokeCalculationsInIsolation - Calculations Completed for {calculationType}",
                                  unitOfWork.Id,
                                  unitOfWork.CorrelationId,
                                  context.ProjectId,
                                  context.CurrentCalculationType.ToString());

                        // Shares the sequence number taken before the calculators ran.
                        DomainFacts.Raise(new PersistenceStarted(context.ProjectId, context.CurrentCalculationType, calculationStartSequenceNumber));

                        Log.Verbose("[CS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] [Project Id:{projectId}] - InvokeCalculationsInIsolation - Commit {calculationType}",
                                    unitOfWork.Id,
                                    unitOfWork.CorrelationId,
                                    context.ProjectId,
                                    context.CurrentCalculationType.ToString());
                        using (Log.Logger.BeginTimedOperation("InvokeCalculationsInIsolation - Commit",
                                                              null,
                                                              LogEventLevel.Debug,
                                                              null,
                                                              LogEventLevel.Warning,
                                                              TimedOperationBeginMessage,
                                                              TimedOperationCompletedMessage,
                                                              TimedOperationExceededMessage))
                        {
                            // CalculationCompleted is raised only when the commit returns without
                            // throwing.
                            unitOfWork.Commit();
                            DomainFacts.Raise(new CalculationCompleted(context.ProjectId, context.CurrentCalculationType, calculationStartSequenceNumber));
                        }
                    }
                    else
                    {
                        // A cancelled calculation is not committed.
                        unitOfWork.PerformAfterCancellationTasks();
                    }
                }
                catch (Exception ex)
                {
                    // Raised for a failed commit as well as for the earlier error path, so a
                    // single run can raise CalculationError twice.
                    DomainFacts.Raise<CalculationError>(new CalculationError(context.ProjectId, context.CurrentCalculationType));
                    Log.Error(ex,
                              "[CS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] [Project Id:{projectId}] - InvokeCalculationsInIsolation - An error occurred while performing calculation {calculationType}",
                              unitOfWork.Id,
                              unitOfWork.CorrelationId,
                              context.ProjectId,
                              context.CurrentCalculationType.ToString());
                }
            }
        }

        /// <summary>
        /// Removes the project's entry only if it still holds this context.
        /// </summary>
        private void RemoveProjectFromCalculationContexts(Guid projectId, Guid unitOfWorkId, ProjectScheduledCalculationContext context)
        {
            Log.Verbose("[CS] [UnitOfWork Id:{unitOfWorkId}] [Project Id:{projectId}] - RemoveProjectFromCalculationContexts",
                        unitOfWorkId,
                        projectId);
            lock (_projectCalculationContextsLock)
            {
                // Example: a newer pass replaced context A with B; when A finishes, the IDs differ
                // and B stays registered.
                if (!_projectCalculationContexts.ContainsKey(projectId) || _projectCalculationContexts[projectId]?.Id != context.Id)
                {
                    return;
                }

                Log.Verbose("[CS] [UnitOfWork Id:{unitOfWorkId}] [Project Id:{projectId}] - RemoveProjectFromCalculationContexts - Removing Project Calculation Context from scheduler",
                            unitOfWorkId,
                            projectId);
                _projectCalculationContexts.TryRemove(projectId, out _);
            }
        }

        /// <summary>
        /// Removes the finished calculation type, or only the IDs this context processed, from the
        /// persisted pending calculations; the change is made through GetForWrite with the current
        /// unit of work and is not committed here.
        /// </summary>
        private void RemoveScheduledCalculationFromRepository(Guid projectId, Guid unitOfWorkId, ProjectScheduledCalculationContext context)
        {
            // A cancelled context leaves the pending work in place for the calculation that
            // replaced it.
            if (context.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            Log.Verbose("[CS] [UnitOfWork Id:{unitOfWorkId}] [Project Id:{projectId}] - RemoveScheduledCalculationFromRepository",
                        unitOfWorkId,
                        projectId);
            Log.Verbose("[CS] [UnitOfWork Id:{unitOfWorkId}] [Project Id:{projectId}] - RemoveScheduledCalculationFromRepository - Calculation Aggregate lock obtained",
                        unitOfWorkId,
                        projectId);
            // Uses the ambient component context rather than the scope created in
            // InvokeCalculationsInIsolation.
            var scope = UnitOfWork.GetComponentContext();

            var projectCalculationsRepository = scope.Resolve<IProjectCalculationsRepository>();
            var unitOfWork = scope.Resolve<IUnitOfWork>();
            unitOfWork.SkipSettingLastModifiedDate = true;

            var projectCalculations = projectCalculationsRepository.GetForWrite(projectId, unitOfWork);

            // A missing aggregate is logged as an error and nothing is removed; the caller
            // continues to the commit phase.
            if (projectCalculations == null)
            {
                Log.Error("[CS] [UnitOfWork Id:{unitOfWorkId}] [Project Id:{projectId}] - RemoveScheduledCalculationFromRepository - Calculation aggregate missing from data store",
                          unitOfWorkId,
                          projectId);
                return;
            }

            // A type already absent from the aggregate needs no change.
            if (projectCalculations.CalculationContexts.ContainsKey(context.CurrentCalculationType))
            {
                // A selective context covers only some IDs, so only those are removed from the
                // persisted entry.
                if (context.IsSelective)
                {
                    var currentCalcContext = projectCalculations.CalculationContexts[context.CurrentCalculationType];
                    // Example: persisted IDs {a, b, c}, context IDs {a, b} leaves {c} and the
                    // entry stays; context IDs {a, b, c} empties it and the entry is removed.
                    currentCalcContext.Ids.Remove(id => context.Ids.Contains(id));

                    if (currentCalcContext.Ids.None())
                    {
                        projectCalculations.CalculationContexts.Remove(context.CurrentCalculationType);
                    }
                }
                else
                {
                    // A non-selective context covered the whole type, so the entry goes regardless
                    // of what was merged into it meanwhile.
                    projectCalculations.CalculationContexts.Remove(context.CurrentCalculationType);
                }
            }

            Log.Verbose("[CS] [UnitOfWork Id:{unitOfWorkId}] [Project Id:{projectId}] - RemoveScheduledCalculationFromRepository-End",
                        unitOfWorkId,
                        projectId);
        }

        /// <summary>
        /// Reads the project result in a short-lived scope of its own, outside any calculation's
        /// unit of work.
        /// </summary>
        private bool IsProjectCalculated(Guid projectId)
        {
            using (var scope = _lifetimeScope.BeginLifetimeScope())
            {
                var projectResultRepository = scope.Resolve<IProjectResultRepository>();
                var projectResult = projectResultRepository.GetForRead(projectId, false);
                return projectResult.IsCalculated;
            }
        }

        /// <summary>
        ///     Merge Calculation Context dictionaries by Calculation Type
        ///     This is especially useful when multiple calculations of the same type are pending
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <param name="calculationContexts"></param>
        /// <returns>Returns a grouping dictionary of calculation contexts</returns>
        private IDictionary<ScheduledCalculationType, ICalculationContext> MergeCalculationContexts(Guid projectId,
                                                                                                    IDictionary<ScheduledCalculationType, ICalculationContext>[] calculationContexts)
        {
            // Flattens all dictionaries into pairs and groups them by type; a lookup keeps the
            // order in which pairs appeared, so within a type the contexts stay in queue order.
            var calculationContextsByCalculationTypeLookup = calculationContexts
                                                             .SelectMany(cc => cc.ToArray())
                                                             .ToLookup(cc => cc.Key, cc => cc.Value);

            IDictionary<ScheduledCalculationType, ICalculationContext> combinedCalculationContexts;
            // The scope and its unit of work exist only for the merge, which commits before the
            // scope is disposed.
            using (var scope = _lifetimeScope.BeginLifetimeScope())
            {
                combinedCalculationContexts = DoMerge(projectId, scope, calculationContextsByCalculationTypeLookup);
            }

            return combinedCalculationContexts;
        }

        /// <summary>
        /// Merges every incoming context into the persisted pending calculations for the project,
        /// commits, and returns the aggregate's dictionary itself rather than a copy.
        /// </summary>
        private static IDictionary<ScheduledCalculationType, ICalculationContext> DoMerge(Guid projectId, IComponentContext scope, ILookup<ScheduledCalculationType, ICalculationContext> calculationContextsByCalculationTypeLookup)
        {
            var projectCalculationsRepository = scope.Resolve<IProjectCalculationsRepository>();
            var unitOfWork = scope.Resolve<IUnitOfWork>();
            // Marks this unit of work as one that only records scheduled calculations and keeps
            // the last-modified date untouched.
            unitOfWork.IsForSchedulingCalculation = true;
            unitOfWork.SkipSettingLastModifiedDate = true;
            // The persisted pending calculations are the merge target, so requests skipped earlier
            // are included in the result.
            var mergedCalculationContexts = projectCalculationsRepository.GetForWrite(projectId, unitOfWork).CalculationContexts;

            foreach (var calcTypeGroup in calculationContextsByCalculationTypeLookup)
            {
                foreach (var sourceContext in calcTypeGroup)
                {
                    // For a type not yet pending, the first incoming context itself becomes the
                    // entry.
                    var destContext = mergedCalculationContexts.GetOrAdd(calcTypeGroup.Key, _ => sourceContext);

                    // A non-deferred context of a deferrable type is not merged when the pending
                    // entry for that type is already non-deferred.
                    if (IsContinuation(calcTypeGroup.Key, sourceContext) &&
                        !mergedCalculationContexts[calcTypeGroup.Key].IsDeferred)
                    {
                        continue;
                    }

                    destContext.Merge(sourceContext);
                }
            }

            // Persists the merged set before any calculation is chosen, so requests survive even
            // if the pass skips or cancels them.
            unitOfWork.Commit();

            return mergedCalculationContexts;
        }

        /// <summary>
        /// True when the type is one that can be deferred but this particular context is not
        /// deferred.
        /// </summary>
        private static bool IsContinuation(ScheduledCalculationType calculationType,
                                           ICalculationContext calculationContext)
        {
            return calculationType.IsDeferred() && !calculationContext.IsDeferred;
        }
    }
}
