/*
 * Records when projects were last accessed. Each time the interest subscription manager reports
 * that a project's subscriptions have emptied, the local time is stored against that project id.
 * Every 30 minutes, and on Stop, the collected times are written to the project schedule in one
 * unit of work. After each write attempt the collection is cleared and the ready event is set
 * again, and a failed write also broadcasts an error alert to all subscribers.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Messages;
using Serilog;
using StartOrder = Calretec.ExpertEstimation.Domain.StartOrder;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public partial class ProjectAccessRecorder : IStopWhenAppStops
    {
        private const string UpdateFailedMessage = "Project access date update task failed on server";
        private const string ReadyEventClosedMessage = "The Ready event was not able to be acquired because it was already closed.";
        private const int PeriodInMinutes = 30;

        private readonly IMessageSender _messageSender;
        private readonly ConcurrentDictionary<Guid, DateTime> _lastSubscriptionByProjectId;
        /// <summary>
        /// Starts signalled and is reset while an update runs, so Stop can block until a write in
        /// progress has finished.
        /// </summary>
        private readonly ManualResetEvent _readyEvent;
        private Timer _timer;
        private bool _isStarted;
        private bool _isProcessing;

        public ProjectAccessRecorder(IInterestSubscriptionManager interestSubscriptionManager,
            IMessageSender messageSender)
        {
            _lastSubscriptionByProjectId = new ConcurrentDictionary<Guid, DateTime>();
            _readyEvent = new ManualResetEvent(true);
            _interestSubscriptionManager = interestSubscriptionManager;
            _messageSender = messageSender;
        }

        public StartOrder Order => StartOrder.Last;

        public void Start()
        {
            Subscribe();

            ConfigureTimer();

            _isStarted = true;
        }

        public void Stop()
        {
            Unsubscribe();

            if (!_isStarted)
            {
                return;
            }

            Log.Information("[PAR] - Stop");

            ClearTimer();

            // Flushes the times gathered since the last timer tick, unless a write is already
            // running, in which case the wait below covers it.
            if (_lastSubscriptionByProjectId.Any() && !_isProcessing)
            {
                ProcessUpdate();
            }

            // A null result from the wait means the event could not be acquired, and it is raised
            // as an ExpertEstimationException.
            if (_readyEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                {
                    Log.Warning("[PAR] - Stop - Waiting on Ready Event (Iterations: {Iterations}, Time Waiting {TimeWaiting})",
                        waitCount, timeSpan);
                }) == null)
            {
                throw new ExpertEstimationException(ReadyEventClosedMessage);
            }

            _isStarted = false;

            Log.Debug("[PAR] - Stopped");
        }

        private void ClearTimer()
        {
            // Change(-1, -1) sets both due time and period to infinite, so no further callbacks
            // are scheduled before the reference is dropped.
            _timer?.Change(-1, -1);
            _timer = null;
        }

        private void ConfigureTimer()
        {
            ClearTimer();

            // The first tick comes 30 minutes after Start and then every 30 minutes; the false
            // state is passed through to ProcessUpdate, which does not read it.
            _timer = new Timer(ProcessUpdate, false, TimeSpan.FromMinutes(PeriodInMinutes),
                TimeSpan.FromMinutes(PeriodInMinutes));
        }

        private void DoUpdate()
        {
            if (_isProcessing)
            {
                return;
            }

            _isProcessing = true;

            using var scope = IoC.Container.BeginLifetimeScope();
            var projectScheduleRepo = scope.Resolve<IProjectScheduleRepository>();
            var uow = scope.Resolve<IUnitOfWork>();
            var projectSchedule = projectScheduleRepo.GetForWrite(uow)!;
            // Works on a copy, so entries added by the event handler during the write do not alter
            // the set being saved.
            var projectDateLastAccessedById = _lastSubscriptionByProjectId.ToDictionaryWithCapacity(k => k.Key, v => v.Value);
            var projectCount = projectDateLastAccessedById.Count();
            // For example, 3 entries log "Updating last accessed dates on 3 projects." and 1 entry
            // logs "date on 1 project".
            var plurality = projectCount > 1 ? "s" : string.Empty;
            Log.Debug($"[PAR] - Updating last accessed date{plurality} on {projectCount} project{plurality}.");
            projectSchedule.SetDateLastAccessed(projectDateLastAccessedById);
            uow.Commit();
        }

        private void OnSubscriptionsEmptied(object sender, InterestSubscriptionManagerEventArgs e)
        {
            UpdateProjectAccessed(e.ProjectId);
        }

        private void ProcessUpdate(object state = null)
        {
            Log.Warning("[PAR] - Processing scheduled update of Project Accessed dates.");

            // Resetting before the task starts makes a concurrent Stop wait until Reset sets the
            // event again.
            _readyEvent.Reset();
            ServerTaskHelpers.RunAndCatchExceptions(DoUpdate,
                continueWith: t => Reset(false),
                actionExceptionAction: t => Reset(true));
        }

        private void Subscribe()
        {
            _interestSubscriptionManager.SubscriptionsEmptied += OnSubscriptionsEmptied;
        }

        private void Unsubscribe()
        {
            _interestSubscriptionManager.SubscriptionsEmptied -= OnSubscriptionsEmptied;
        }

        private void UpdateProjectAccessed(Guid projectId)
        {
            // A later emptying of the same project overwrites its earlier time, so only the most
            // recent time is saved.
            _lastSubscriptionByProjectId[projectId] = DateTime.Now;
        }

        private void Reset(bool withError)
        {
            _lastSubscriptionByProjectId.Clear();
            if (withError)
            {
                _messageSender.SendMessageToAllSubscribers(new ServerAlertMessage(UpdateFailedMessage, AlertSeverity.Error));
            }
            _readyEvent.Set();
            _isProcessing = false;
        }
    }
}
