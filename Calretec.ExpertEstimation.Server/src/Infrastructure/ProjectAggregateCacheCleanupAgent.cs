/*
 * Purges cached project aggregates once no one is interested in a project any more. Removing a
 * subscriber flags the project with the current UTC time when no interest remains, and adding a
 * subscriber clears the flag. A timer runs every CleanupPeriod minutes and purges each project
 * that has been flagged for at least CleanupExpiryAge minutes and still has no interest. A manual
 * reset event, reset while a cleanup pass runs, lets Stop halt the timer and wait for the current
 * pass before it clears the flags and detaches from the subscription events.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;
using StartOrder = Calretec.ExpertEstimation.Domain.StartOrder;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public partial class ProjectAggregateCacheCleanupAgent : IStopWhenAppStops
    {
        /// <summary>
        /// Both defaults are in minutes and are the fallbacks passed to GetValueOrDefault for the
        /// "CleanupPeriod" and "CleanupExpiryAge" settings.
        /// </summary>
        private const int DefaultCleanupPeriod = 15;
        private const int DefaultCleanupExpiryAge = 5;

        private readonly IDictionary<Guid, DateTimeOffset> _projectFlaggedTimeById;
        private readonly ManualResetEvent _readyEvent;
        private Timer _timer;
        private readonly int _cleanupPeriod;
        private readonly int _expiryAge;
        private bool _cleanUpInProgress;
        private bool _isStarted;

        public ProjectAggregateCacheCleanupAgent(IInterestSubscriptionManager interestSubscriptionManager)
        {
            _readyEvent = new ManualResetEvent(true);
            _interestSubscriptionManager = interestSubscriptionManager;
            _projectFlaggedTimeById = new ConcurrentDictionary<Guid, DateTimeOffset>();
            _cleanupPeriod = ApplicationConfigurationHelper.GetValueOrDefault("CleanupPeriod", DefaultCleanupPeriod);
            _expiryAge = ApplicationConfigurationHelper.GetValueOrDefault("CleanupExpiryAge", DefaultCleanupExpiryAge);
        }

        public StartOrder Order => StartOrder.Last;

        public void Start()
        {
            _interestSubscriptionManager.SubscriberAdded += RemoveProjectForCleanup;
            _interestSubscriptionManager.SubscriberRemoved += FlagProjectForCleanup;

            // The first pass runs one full period after Start, not immediately, and further passes
            // follow at the same interval.
            _timer = new Timer(StartCleanup, false, TimeSpan.FromMinutes(_cleanupPeriod),
                TimeSpan.FromMinutes(_cleanupPeriod));

            _isStarted = true;

            Log.Information("[PACCA] - Start - Project Aggregate Cleanup Agent started. Agent will run every {CleanUpMinutes} minutes", _cleanupPeriod);
        }

        private void StartCleanup(object state)
        {
            // A tick that arrives while the previous pass is still purging returns at once.
            if (_cleanUpInProgress)
            {
                return;
            }

            Log.Debug("[PACCA] - StartCleanup - Beginning project cleanup ({ProjectCount} found)", _projectFlaggedTimeById.Count);

            _cleanUpInProgress = true;
            _readyEvent.Reset();

            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var aggregateController = scope.Resolve<IAggregateController>();

                try
                {
                    if (!_projectFlaggedTimeById.IsNullOrEmpty())
                    {
                        // The loop walks a copy, so removals from the live dictionary inside the
                        // loop, and flags added or cleared by the event handlers, do not change
                        // the set being iterated.
                        var flaggedProjects = _projectFlaggedTimeById.ToDictionary(k => k.Key, v => v.Value);
                        foreach (var project in flaggedProjects)
                        {
                            // With the defaults, a project flagged at 10:00 is purged by a pass at
                            // 10:15 (15 ≥ 5 minutes), while one flagged at 10:12 is only 3 minutes
                            // old then and waits for the 10:30 pass. The ContainsKey check skips
                            // projects whose flag a new subscriber cleared after the copy was
                            // taken.
                            if (DateTimeOffset.UtcNow.Subtract(project.Value).TotalMinutes >= _expiryAge && _projectFlaggedTimeById.ContainsKey(project.Key))
                            {
                                // make sure project isn't suddenly in use
                                if (!_interestSubscriptionManager.DoesInterestExistForProject(project.Key))
                                {
                                    Log.Verbose("[PACCA] [Project:{ProjectId}] - StartCleanup - Attempting to remove Project", project.Key);

                                    aggregateController.Purge(project.Key);
                                }

                                // The flag is dropped whether or not the purge ran, so a project
                                // that regained interest is not checked again until a subscriber
                                // is removed once more.
                                _projectFlaggedTimeById.Remove(project.Key);

                                Log.Debug("[PACCA] [Project:{ProjectId}] - StartCleanup - Project has been removed from cleanup", project.Key);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception ends the pass for the remaining projects, which stay flagged
                    // for the next tick; the in-progress flag and ready event below are still
                    // reset.
                    Log.Error(e, "[PACCA] - StartCleanup - An error occured while cleaning up projects");
                }

            }

            _cleanUpInProgress = false;
            _readyEvent.Set();
        }

        public void Stop()
        {
            if (!_isStarted)
            {
                return;
            }

            Log.Debug("[PACCA] - Stop");

            // Halting the timer first means no new pass is scheduled while Stop waits for the
            // running one.
            _timer?.Change(-1, -1);

            if (_readyEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                {
                    Log.Warning(
                        "[PACCA] - Stop - Waiting on Ready Event (Iterations: {Iterations}, Time Waiting {TimeWaiting})",
                        waitCount, timeSpan);
                }) == null)
            {
                throw new ExpertEstimationException("The Ready event was not able to be acquired because it was already closed.");
            }

            // Pending flags are discarded, so projects flagged before Stop are not purged by a
            // pass after a later Start.
            _projectFlaggedTimeById.Clear();

            _interestSubscriptionManager.SubscriberAdded -= RemoveProjectForCleanup;
            _interestSubscriptionManager.SubscriberRemoved -= FlagProjectForCleanup;

            Log.Information("[PACCA] - Stopped");
        }

        private void RemoveProjectForCleanup(object sender, InterestSubscriptionManagerEventArgs e)
        {
            var project = e.ProjectId;
            if (!_projectFlaggedTimeById.ContainsKey(project))
            {
                return;
            }

            _projectFlaggedTimeById.Remove(project);

            Log.Information("[PACCA] [Project:{ProjectId}] - RemoveProjectForCleanup - Project has been removed from cleanup", project);
        }

        private void FlagProjectForCleanup(object s, InterestSubscriptionManagerEventArgs e)
        {
            var project = e.ProjectId;
            if (_interestSubscriptionManager.DoesInterestExistForProject(project))
            {
                return;
            }

            if (_projectFlaggedTimeById.ContainsKey(project))
            {
                // Re-flagging restarts the expiry clock: for a project flagged at 10:00, a second
                // removal at 10:04 moves its earliest purge from 10:05 to 10:09.
                _projectFlaggedTimeById[project] = DateTimeOffset.UtcNow;

                Log.Information("[PACCA] [Project:{ProjectId}] - FlagProjectForCleanup - Project already existed for cleanup and has been updated", project);

                return;
            }

            // Add through IDictionary throws for an existing key, which the refresh branch above
            // avoids.
            _projectFlaggedTimeById.Add(project, DateTimeOffset.UtcNow);

            Log.Information("[PACCA] [Project:{ProjectId}] - FlagProjectForCleanup - Project has been added for cleanup", project);
        }
    }
}
