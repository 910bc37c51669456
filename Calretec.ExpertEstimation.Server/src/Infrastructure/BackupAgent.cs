/*
 * Backs up projects to files in a configured folder, either on a timer or when a client opens or
 * closes a project. Project ids go into a pending set from client-open events and project-modified
 * facts, but only while a timer exists. Each timer tick drains that set and backs up what it held.
 * Open and close events can also back up a single project at once when the configured triggers
 * include that event. Both paths go through ProcessBackup, which re-reads the configuration, takes
 * an auto-reset event so one backup runs at a time, and has the event set again when the export
 * ends or fails; Stop halts the timer and waits for that event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Messages;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public partial class BackupAgent : IBackupAgent, IStopWhenAppStops
    {
        private readonly IMessageSender _messageSender;
        private const string BackupFailedMessage = "Project Backup failed on server";
        /// <summary>
        /// Project ids gathered since the last scheduled run. The set drops duplicates, so a
        /// project opened or modified many times is backed up once per period. The set is also the
        /// lock for each access to it, because timer ticks run on thread-pool threads.
        /// </summary>
        private readonly HashSet<Guid> _projectIdsForScheduledBackup;
        /// <summary>
        /// Signalled while no backup runs. ProcessBackup's wait takes it and ResetBackupAgent gives
        /// it back. Stop takes it and keeps it, so a backup that starts after Stop cannot take it.
        /// </summary>
        private readonly AutoResetEvent _readyEvent;
        /// <summary>
        /// Null while no periodic backup is set; AddProjectForScheduledBackup relies on that to
        /// skip queuing ids.
        /// </summary>
        private Timer _timer;
        private bool _isStarted;

        private bool _scheduledBackupInProgress;
        private bool _triggeredBackupInProgress;

        public BackupAgent(IConnectedClientManager connectedClientManager, IMessageSender messageSender)
        {
            _projectIdsForScheduledBackup = new HashSet<Guid>();
            // Starts signalled so the first backup does not wait.
            _readyEvent = new AutoResetEvent(true);
            _connectedClientManager = connectedClientManager;
            _messageSender = messageSender;
        }

        public StartOrder Order => StartOrder.BackupAgent;


        /// <summary>
        /// Starts Backup Agent
        /// </summary>
        public void Start()
        {
            Log.Information("[BA] - Start - Starting backup agent");

            // Handlers are attached whatever the triggers are, because the open handler also feeds
            // the scheduled set.
            _connectedClientManager.ClientOpenedProject += OnClientOpenedProject;
            _connectedClientManager.ClientClosedProject += OnClientClosedProject;

            var backupConfig = GetBackupConfiguration();

            // When the configuration is not periodic, no timer is made, so no ids are queued and
            // only the open and close triggers can back up.
            if (backupConfig.RunsPeriodically)
            {
                SetScheduledBackupPeriod(backupConfig.BackupPeriodInHours);
            }

            _isStarted = true;
        }

        public void Stop()
        {
            // Stop before Start does nothing, and it skips waiting on the event.
            if (!_isStarted)
            {
                return;
            }

            Log.Information("[BA] - Stop");
            // The timer is halted first so no new scheduled run starts while this waits.
            _timer?.Change(Timeout.Infinite, Timeout.Infinite);

            // Waits for any running backup to give the event back. A result with no value is
            // treated as the event having been closed, and Stop then throws.
            if (_readyEvent.WaitOneWithWaitAction(
                    (waitCount, timeSpan) =>
                    {
                        Log.Warning(
                            "[BA] - Stop - Waiting on Ready Event (Iterations: {Iterations}, Time Waiting {TimeWaiting})",
                            waitCount, timeSpan);
                    }).HasValue == false)
            {
                throw new global::Calretec.ExpertEstimation.Exceptions.ExpertEstimationException(
                    "The Ready event was not able to be acquired because it was already closed.");
            }

            Log.Debug("[BA] - Stopped");
        }

        public void SetScheduledBackupPeriod(double backupPeriodInHours)
        {
            // Calling this again replaces the schedule: the old timer is halted and dropped before
            // any new one is made.
            _timer?.Change(Timeout.Infinite, Timeout.Infinite);
            _timer = null;

            // A period of zero or less leaves no timer, which turns off both scheduled backups and
            // the queuing of ids.
            if (backupPeriodInHours <= 0)
            {
                return;
            }

            // Due time and period are equal, so with 1.5 hours the first run comes 90 minutes
            // after this call and then every 90 minutes.
            var timeout = TimeSpan.FromHours(backupPeriodInHours);

            _timer = new Timer(RunScheduledBackup, false, timeout, timeout);
        }

        private void RunScheduledBackup(object state)
        {
            Log.Debug("[BA] - RunScheduledBackup");

            // Empty out the collection of IDs that will be used for backup
            Guid[] projectIdsForBackup;
            // Copying and clearing under one lock means ids added while this backup runs go to the
            // next period, and none is backed up twice by one run.
            lock (_projectIdsForScheduledBackup)
            {
                projectIdsForBackup = _projectIdsForScheduledBackup.ToArray();
                _projectIdsForScheduledBackup.Clear();
            }
            // None marks a scheduled run; ProcessBackup treats any other trigger as event-driven.
            ProcessBackup(BackupTriggers.None, projectIdsForBackup);
        }

        private void TriggerBackup(Guid projectId, BackupTriggers trigger)
        {
            Log.Debug("[BA] - TriggerBackup");
            ProcessBackup(trigger, new[] { projectId });
        }

        private void ProcessBackup(BackupTriggers trigger, Guid[] projectIds)
        {
            var triggerBased = trigger != BackupTriggers.None;
            var backupConfiguration = GetBackupConfiguration();
            var backupPath = backupConfiguration.BackupPath;
            var scheduleBased = backupConfiguration.RunsPeriodically;

            // These checks run before the event is taken, so a skipped backup never holds up
            // others. A blank or whitespace path stops every kind of backup.
            if (string.IsNullOrWhiteSpace(backupPath))
            {
                Log.Warning(
                    "[BA] - ProcessBackup - No Backup path has been configured. Backup cannot run. (Trigger: {BackupTrigger})",
                    trigger);
                return;
            }

            // A scheduled run (trigger None) is skipped when the configuration has since stopped
            // being periodic. An event-driven run goes ahead whatever the schedule says.
            if (!triggerBased && !scheduleBased)
            {
                Log.Warning(
                    "[BA] - ProcessBackup - No valid Backup configurations have been set. Backup cannot run. (Trigger: {BackupTrigger})",
                    trigger);
                return;
            }

            // A scheduled period in which nothing was opened or modified ends here.
            if (projectIds.None())
            {
                Log.Warning(
                    "[BA] - ProcessBackup - A backup was processed without any targeted project Ids. Backup will not run (Trigger: {BackupTrigger})",
                    trigger);
                return;
            }

            // Taking the auto-reset event makes backups run one at a time. A second caller waits
            // here, logging at each wait step, until the running backup's callback sets the event
            // again.
            var readyWaitOneResult = _readyEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
            {
                Log.Warning(
                    "[BA] - ProcessBackup - Waiting to perform backup Iterations: {Iterations}, Time Waiting {TimeWaiting} (Trigger: {BackupTrigger})",
                    waitCount, timeSpan, trigger);
            });


            // On a false result the event was not taken, so nothing here may set it again.
            if (readyWaitOneResult == false)
            {
                Log.Error("[BA] - ProcessBackup - A wait timeout occurred while attempting to backup");
                return;
            }

            // Exactly one of these flags is set per run; ResetBackupAgent clears both.
            _scheduledBackupInProgress = !triggerBased ? true : false;
            _triggeredBackupInProgress = triggerBased ? true : false;

            Log.Debug("[BA] - ProcessBackup - Backup now in progress.");

            // Need to generate a new variable for the async method below
            var expandedPath = Environment.ExpandEnvironmentVariables(backupPath);

            // The success and failure callbacks both call ResetBackupAgent, so the event is set
            // again whether Backup completes or throws. Only failure also sends an error alert to
            // every subscriber.
            ServerTaskHelpers.RunAndCatchExceptions(
                () => Backup(projectIds.ToHashSet(), expandedPath),
                x =>
                {
                    // Success
                    ResetBackupAgent();
                },
                x =>
                {
                    // Failure
                    ResetBackupAgent();
                    _messageSender.SendMessageToAllSubscribers(
                        new ServerAlertMessage(BackupFailedMessage, AlertSeverity.Error));
                }
            );
        }


        /// <summary>
        /// Must run once after each successful wait in ProcessBackup. Without it, every later
        /// backup and Stop would wait on the event.
        /// </summary>
        private void ResetBackupAgent()
        {
            _scheduledBackupInProgress = false;
            _triggeredBackupInProgress = false;
            _readyEvent.Set();

        }

        private void Backup(ISet<Guid> projectIds, string backupPath)
        {
            Log.Debug("[BA] - Backup - Backing up projects to {BackupLocation}", backupPath);
            // A new lifetime scope per run gives this backup its own repository and export
            // service, released when the scope ends.
            using (var container = IoC.Container.BeginLifetimeScope())
            {
                var projectRepository = container.Resolve<IProjectRepository>();
                var importExportService = container.Resolve<IImportExportDomainService>();

                var countOfProjectIds = projectIds.Count;
                // The counter also advances for missing projects, so the log shows each project's
                // place in the set. With three ids and the second missing, it logs 1 of 3 and then
                // 3 of 3.
                var currentCount = 1;
                foreach (var projectId in projectIds)
                {
                    var project = projectRepository.GetForRead(projectId, false);
                    if (project == null)
                    {
                        Log.Debug(
                            "[BA] - Backup - Project with id {ProjectId} could not be found in the database. This project will not be backed up.",
                            projectId);
                        currentCount += 1; //Ignore this project, we can't backup what doesn't exist.
                        continue;
                    }

                    // One file per project per run; File.Create below replaces any file already at
                    // that path.
                    var backupFile = GenerateBackupFileName(project.Name);
                    var fileFullPath = Path.Combine(backupPath, backupFile);

                    // Make sure the directory exists
                    if (!Directory.Exists(backupPath))
                    {
                        Directory.CreateDirectory(backupPath);
                    }

                    Log.Debug("[BA] - Backup - Backing up project {CurrentCount} of {ProjectCount}", currentCount,
                        countOfProjectIds);
                    Log.Debug("[BA] - Backup - {ProjectName} - Generating Bytes", project.Name);
                    using (var file = File.Create(fileFullPath))
                    {
                        // The export writes straight into the file stream. An exception here ends
                        // the whole loop, so later projects in the set are not backed up in this
                        // run.
                        importExportService.ExportToStream(file, projectId, null, true, true, true);
                        Log.Debug("[BA] - Backup - {ProjectName} - Writing to file", project.Name);
                        Log.Debug("[BA] - Backup - {ProjectName} - Finished", project.Name);
                    }

                    currentCount += 1;
                }
            }
        }

        /// <summary>
        /// Reads the configuration afresh in its own scope on each call. Changes to the path, the
        /// periodic flag or the triggers therefore take effect at the next backup or event without
        /// a restart.
        /// </summary>
        private BackupConfiguration GetBackupConfiguration()
        {
            BackupConfiguration config;
            using (var container = IoC.Container.BeginLifetimeScope())
            {
                var configurationRepository = container.Resolve<IServerConfigurationRepository>();
                config = configurationRepository.GetConfiguration().BackupConfiguration;
            }

            return config;
        }

        /// <summary>
        /// The name is the project name passed through CleanForFileName with '_', then a dash, the
        /// local time to the second, and the .ee4 extension.
        /// </summary>
        private string GenerateBackupFileName(string projectName)
        {
            var fileName = projectName.CleanForFileName('_');
            var now = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            return $"{fileName}-{now}.ee4";
        }


        private void OnClientOpenedProject(object sender, ConnectedClientProjectEventArgs args)
        {
            Log.Debug("[BA] - OnClientOpenedProject");
            // The project is queued for the next scheduled run before the trigger check, so
            // opening it counts toward scheduled backup even when ProjectLoad is off.
            AddProjectForScheduledBackup(args.ProjectId);

            if (GetBackupConfiguration().Triggers.HasFlag(BackupTriggers.ProjectLoad) == false)
            {
                return;
            }

            Log.Debug("[BA] - OnClientOpenedProject - Backup is configured to run on first client opening a project");
            var clientsForProject = _connectedClientManager.GetAllClientsForProject(args.ProjectId);
            // A count of exactly one is taken as the first client to open the project. When a
            // second client opens it, the count is 2 and no backup runs.
            if (clientsForProject.Count() != 1)
            {
                return;
            }

            Log.Debug(
                "[BA] - OnClientOpenedProject - ProjectId: {ProjectId} RequestedBy {ConnectedClientId} - Backing up project now it has been loaded",
                args.ProjectId, args.ClientId);
            //Only the first user out of x project opens the project
            TriggerBackup(args.ProjectId, BackupTriggers.ProjectLoad);
        }

        private void OnClientClosedProject(object sender, ConnectedClientProjectEventArgs args)
        {
            Log.Debug("[BA] - OnClientClosedProject - Client Closed Project");
            // Closing does not queue the project for the scheduled run; only opening and
            // modification do.
            if (GetBackupConfiguration().Triggers.HasFlag(BackupTriggers.ProjectUnload) == false)
            {
                return;
            }

            Log.Debug("[BA] - OnClientClosedProject - Backup is configured to run on last client closing project");
            var clientsForProject = _connectedClientManager.GetAllClientsForProject(args.ProjectId);
            // Any remaining client means this close was not the last one.
            if (clientsForProject.Any() == true)
            {
                return;
            }

            Log.Debug(
                "[BA] - OnClientClosedProject - ProjectId: {ProjectId} RequestedBy {ConnectedClientId} - Backing up project now there are no users accessing it",
                args.ProjectId, args.ClientId);
            //Last user out of x project closes the project
            TriggerBackup(args.ProjectId, BackupTriggers.ProjectUnload);
        }

        // Declaring explicit function in case more work is required to determine if this should be added.
        private void AddProjectForScheduledBackup(Guid projectId)
        {
            // With no timer there is no scheduled run to drain the set, so ids are not kept.
            if (_timer != null)
            {
                lock (_projectIdsForScheduledBackup)
                {
                    _projectIdsForScheduledBackup.Add(projectId);
                }
            }
        }

        /// <summary>
        /// Each change to a project's modified date queues it for the next scheduled run.
        /// </summary>
        public void Handle(Domain.Facts.Project.ProjectModifiedDateChanged fact)
        {
            AddProjectForScheduledBackup(fact.ProjectResult.Id);
        }
    }
}
