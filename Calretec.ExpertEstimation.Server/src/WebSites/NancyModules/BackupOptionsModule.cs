/*
 * Serves the backup settings under the api route prefix. A GET flattens the stored backup
 * configuration into booleans and values. A POST saves such a model and then reschedules periodic
 * backup. A second POST checks that a folder exists and can be written to. Saves go through the
 * unit of work before the backup agent is told, so the agent's schedule follows the saved
 * settings.
 */
using System;
using System.IO;
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Server.WebSites.Models;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public partial class BackupOptionsModule : NancyModule
    {
        private readonly IServerConfigurationDomainService _serverConfigurationDomainService;
        private readonly IBackupAgent _backupAgent;

        public BackupOptionsModule(IServerConfigurationDomainService serverConfigurationDomainService, IUnitOfWork unitOfWork, IBackupAgent backupAgent) : base("api")
        {
            _serverConfigurationDomainService = serverConfigurationDomainService;
            this._unitOfWork = unitOfWork;
            _backupAgent = backupAgent;
            Get["backupOptions"] = _ => GetBackupConfiguration();
            Post["backupOptions"] = _ => SetBackupConfiguration();
            Post["backupOptions/testBackupPath"] = _ => TestBackupPath();
        }

        private Response GetBackupConfiguration()
        {
            var configuration = _serverConfigurationDomainService.GetServerConfiguration()
                .BackupConfiguration;
            // Each trigger flag becomes its own boolean: Triggers = ProjectLoad | OnDelete gives
            // EnableBackupOnLoad and BackupOnDelete true and EnableBackupOnUnload false.
            var model = new BackupOptionsModel
            {
                BackupPath = configuration.BackupPath,
                EnableBackupOnLoad = configuration.Triggers.HasFlag(BackupTriggers.ProjectLoad),
                EnableBackupOnUnload = configuration.Triggers.HasFlag(BackupTriggers.ProjectUnload),
                BackupOnDelete = configuration.Triggers.HasFlag(BackupTriggers.OnDelete),
                EnablePeriodicBackup = configuration.RunsPeriodically,
                BackupPeriod = configuration.BackupPeriodInHours
            };

            return Response.AsJson(model, HttpStatusCode.OK);
        }

        private Response SetBackupConfiguration()
        {
            var viewModel = this.Bind<BackupOptionsModel>();
            var backupEnable = viewModel.EnableBackupOnLoad || viewModel.EnableBackupOnUnload ||
                                 viewModel.EnablePeriodicBackup || viewModel.BackupOnDelete;
            // A blank path is accepted only when every backup option is off; otherwise this
            // exception ends the request before anything is saved.
            if (viewModel.BackupPath.IsNullOrWhiteSpace() && backupEnable) throw new Exception("Backup folder path is required");

            var serverConfiguration = _serverConfigurationDomainService.GetServerConfiguration();
            var configuration = serverConfiguration.BackupConfiguration;
            configuration.BackupPath = viewModel.BackupPath;
            // Triggers is cleared before the ticked flags are ORed back in, so an option unticked
            // in the request is removed rather than kept from the stored value.
            configuration.Triggers = 0;
            if (viewModel.EnableBackupOnLoad)
                configuration.Triggers |= BackupTriggers.ProjectLoad;
            if (viewModel.EnableBackupOnUnload)
                configuration.Triggers |= BackupTriggers.ProjectUnload;
            if (viewModel.BackupOnDelete)
                configuration.Triggers |= BackupTriggers.OnDelete;
            configuration.RunsPeriodically = viewModel.EnablePeriodicBackup;
            configuration.BackupPeriodInHours = viewModel.BackupPeriod;
            // The whole server configuration, not only its backup part, is updated and committed;
            // the agent hears of the new period only after the commit returns.
            this._unitOfWork.Update(serverConfiguration);
            _unitOfWork.Commit();

            // With periodic backup off the agent gets -1; with it on, the stored hours (for
            // example 24) are passed unchanged.
            var period = configuration.RunsPeriodically ? configuration.BackupPeriodInHours : -1d;
            _backupAgent.SetScheduledBackupPeriod(period);
            return HttpStatusCode.OK;
        }
        private Response TestBackupPath()
        {
            var model = this.Bind<BackupOptionsModel>();
            // Environment variables in the path, such as %TEMP%, are expanded before either check.
            var path = Environment.ExpandEnvironmentVariables(model.BackupPath);
            if (!Directory.Exists(path))
            {
                return HttpStatusCode.NotFound;
            }

            try
            {
                // Creating a randomly named file proves write access, and DeleteOnClose removes it
                // when the using block disposes it; any failure to create it gives 403.
                using (File.Create(Path.Combine(path, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }
            }
            catch
            {
                return HttpStatusCode.Forbidden;
            }

            return HttpStatusCode.OK;
        }
    }
}
