/*
 * Installs, upgrades and uninstalls the server component, which runs as the Windows service
 * "Expert Estimation Server". Each public operation runs its steps in a fixed order: set a
 * progress section, retrieve and unpack files through the base class, run pre-import, import or
 * export through an IExpertEstimationService, then create, repoint, start, stop or delete the
 * service and set the machine-level EEServer variable. Every step returns a ProcessResult, and the
 * first failure ends the operation with that result. Upgrade and uninstall stop the service before
 * exporting data from the installed version, and upgrade restarts the old service after some
 * failures. Cancellation is only checked between steps, so a step that has started always finishes
 * first.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Enums;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core.Models;
using Serilog.Events;

namespace Calretec.ProductSelector.Core.Engine
{
    public sealed class ServerInstallEngine :
        InstallEngineBase,
        IInstallEngine
    {
        /// <summary>
        /// Used to find installed versions and to build the folder for a product, component and
        /// version; the base class gets the same instance.
        /// </summary>
        private readonly IComponentLocator _componentLocator;
        /// <summary>
        /// Used only to delete a new component folder when an upgrade or install fails.
        /// </summary>
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Creates, deletes, starts, stops and repoints the "Expert Estimation Server" service, and
        /// installs its certificate on upgrade.
        /// </summary>
        private readonly IWindowsServiceManager _windowsServiceManager;
        private readonly IManifestParser _manifestParser;
        /// <summary>
        /// All registered services; GetExpertEstimationService picks the first one whose ServerType
        /// matches.
        /// </summary>
        private readonly IExpertEstimationService[] _expertEstimationServices;
        /// <summary>
        /// Shared progress label, changed at each phase ("Download", "Export", "Install",
        /// "Uninstall") so reports can be grouped.
        /// </summary>
        private readonly IProgressSection _progressSection;
        /// <summary>
        /// Wraps environment variable writes, used to set or clear EEServer at machine scope.
        /// </summary>
        private readonly ISystemEnvironment _systemEnvironment;

        /// <summary>
        /// The shared download, licence, locator, file system and zip dependencies go to the base
        /// class; the locator and file system are also kept here for this class's own path lookups
        /// and cleanup.
        /// </summary>
        public ServerInstallEngine(
            IComponentRetriever componentRetriever,
            ILicenceAgreementProcessor licenceAgreementProcessor,
            IComponentLocator componentLocator,
            IFileSystem fileSystem,
            IWindowsServiceManager windowsServiceManager,
            IManifestParser manifestParser,
            IZipExtractor zipExtractor,
            IExpertEstimationService[] expertEstimationServices,
            ISystemEnvironment systemEnvironment,
            IProgressSection progressSection)
            :
                base(
                    componentRetriever,
                    licenceAgreementProcessor,
                    componentLocator,
                    fileSystem,
                    zipExtractor)
        {
            _componentLocator = componentLocator;
            _fileSystem = fileSystem;
            _windowsServiceManager = windowsServiceManager;
            _manifestParser = manifestParser;
            _expertEstimationServices = expertEstimationServices;
            _progressSection = progressSection;
            _systemEnvironment = systemEnvironment;
        }

        /// <summary>
        /// Reports Server as the component type this engine handles.
        /// </summary>
        public InstallComponentType InstallationType => InstallComponentType.Server;

        /// <summary>
        /// Fresh install: download, optional licence, unpack into the version folder, pre-import,
        /// import, replace any existing service with one pointing at the new exe, set EEServer,
        /// then start the service; any exception becomes an error result.
        /// </summary>
        public async Task<ProcessResult> InstallAsync(
            InstallationInformation installationInformation,
            IProgressReporter progressReporter,
            CancellationToken cancellationToken)
        {
            // Every failure inside this block, including an InvalidOperationException from
            // GetExpertEstimationService, is turned into an error result by the catch below
            // instead of reaching the caller.
            try
            {
                var component = installationInformation.Component;
                _progressSection.SetSection("Download " + component.Name);
                
                progressReporter.LogAndReport(
                    $"Starting installation for {component.Name} component at {DateTime.Now}.",
                    "[ServerInstallEngine][InstallAsync]");

                progressReporter.LogAndReport(
                    $"Retrieving component installer for {component.Name} component.",
                    "[ServerInstallEngine][InstallAsync]");

                // The installer bytes are kept in memory and reused for the licence check and for
                // unpacking the files.
                var (processResult, installerBytes) =
                    await RetrieveComponentAsync(progressReporter, installationInformation)
                        .ConfigureAwait(false);

                if (!processResult.IsSuccess)
                {
                    return processResult;
                }

                progressReporter.LogAndReport(
                    $"Finished retrieving component installer for {component.Name} component.",
                    "[ServerInstallEngine][InstallAsync]");

     
                // When the licence is declined, the method returns before any files are unpacked
                // or the service is touched, using the processor's own message.
                if (installationInformation.ShowLicenceAgreement)
                {
                    var (isLicenceAgreed, errorMessage) = await AcceptLicenceAgreementAsync(progressReporter, installerBytes)
                        .ConfigureAwait(false);
                    if (!isLicenceAgreed)
                    {
                        return ProcessResult.Error(errorMessage);
                    }
                }

                _progressSection.SetSection("Install " + component.Name);

                var product = installationInformation.Product;
                // The target folder depends on the component's version, so each version goes into
                // its own folder; GetServerExePath appends the exe name to this folder.
                var componentPath = _componentLocator.GetPath(product.Name, component.Name, component.Version);
                var installResult = InstallComponentFiles(
                    progressReporter,
                    installerBytes,
                    component,
                    componentPath);

                if (!installResult.IsSuccess)
                {
                    return installResult;
                }

                // The service is looked up in the newly unpacked folder, the same folder whose exe
                // path is passed to pre-import and import.
                var expertEstimationService = GetExpertEstimationService(componentPath);

                var serverExePath = GetServerExePath(componentPath);

                // A pre-import failure returns right away; unlike an import failure below, the
                // unpacked folder is left in place.
                var preImportCheck = await expertEstimationService.PreImportAsync(
                    progressReporter,
                    serverExePath,
                    "[ServerInstallEngine][InstallAsync]",
                    cancellationToken);

                if (!preImportCheck.IsSuccess)
                {
                    return preImportCheck;
                }

                // Checked only between steps, so a cancellation during pre-import is seen here,
                // after that step has returned.
                if (cancellationToken.IsCancellationRequested)
                {
                    progressReporter.LogAndReport(
                        "Install has been cancelled by the user.",
                        "[ServerInstallEngine][InstallAsync]");

                    return ProcessResult.Error("Install has been cancelled by the user.");
                }

                progressReporter.LogAndReport(
                    $"Importing projects for {component.Name} component.",
                    "[ServerInstallEngine][InstallAsync]");
                
                var importCheck = await expertEstimationService.ImportAsync(
                        progressReporter,
                        serverExePath,
                        "[ServerInstallEngine][InstallAsync]",
                        cancellationToken)
                    .ConfigureAwait(false);

                // The new folder is deleted after an import failure; no service has been changed
                // yet on this path, so nothing has to be restarted.
                if (!importCheck.IsSuccess)
                {
                    PerformCleanupOnFailure(
                        progressReporter,
                        "[ServerInstallEngine][InstallAsync]",
                        componentPath,
                        component.Name,
                        "Import");

                    progressReporter.LogAndReport(
                        "Installation failed.",
                        "[ServerInstallEngine][InstallAsync]");

                    return importCheck;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    progressReporter.LogAndReport(
                        "Install has been cancelled by the user.",
                        "[ServerInstallEngine][InstallAsync]");

                    return ProcessResult.Error("Install has been cancelled by the user.");
                }

                // An existing service with the same name is deleted first so that CreateService
                // can register the name again for the new exe.
                if (_windowsServiceManager.TryGetWindowsServicePath("Expert Estimation Server", out var existingServicePath))
                {
                    progressReporter.LogAndReport(
                        $"Found old service for {component.Name} component, will remove before install.",
                        "[ServerInstallEngine][InstallAsync]");

                    _windowsServiceManager.DeleteService("Expert Estimation Server");
                }

                // The service is created pointing at the exe inside the new version folder, e.g.
                // "...\1.2\Calretec.ExpertEstimation.Server.exe".
                var createServiceResult = _windowsServiceManager.CreateService("Expert Estimation Server", serverExePath);

                if (!createServiceResult.IsSuccess)
                {
                    progressReporter.LogAndReport(
                        $"Creating service - Expert Estimation Server failed.",
                        "[ServerInstallEngine][InstallAsync]");

                    return createServiceResult;
                }

                progressReporter.LogAndReport(
                    $"Created service - Expert Estimation Server.",
                    "[ServerInstallEngine][InstallAsync]");

                // EEServer gets the component folder, not the exe path; it is set after the
                // service is created and before the service is started.
                SetServerEnvironmentVariable(progressReporter, componentPath, "[ServerInstallEngine][InstallAsync]");

                progressReporter.LogAndReport(
                    $"Starting service for {component.Name} component.",
                    "[ServerInstallEngine][InstallAsync]");

                var startWindowsServiceResult = await _windowsServiceManager.StartWindowsServiceAsync(
                    "Expert Estimation Server",
                    progressReporter).ConfigureAwait(false);

                // Only ServiceStartResult.Success counts; any other start result ends the install
                // with the error message from the start result, and the service and EEServer stay
                // as set.
                if (startWindowsServiceResult.Result != ServiceStartResult.Success)
                {
                    progressReporter.LogAndReport(
                        $"Service for {component.Name} component has failed to start.",
                        "[ServerInstallEngine][InstallAsync]");

                    return ProcessResult.Error(startWindowsServiceResult.ErrorMessage);
                }

                progressReporter.LogAndReport(
                    $"Service was successfully started for {component.Name} component.",
                    "[ServerInstallEngine][InstallAsync]");

                progressReporter.LogAndReport(
                    $"Finished installation for {component.Name} component.",
                    "[ServerInstallEngine][InstallAsync]");
            }
            catch (Exception ex)
            {
                // The caller receives the exception text under a fixed heading, e.g. "An
                // unexpected error occurred." + newline + "Access is denied."; the full exception
                // goes to the log.
                var errorMessage = "An unexpected error occurred." + Environment.NewLine + ex.Message;
                progressReporter.LogErrorAndReport(ex, errorMessage, "[ServerInstallEngine][InstallAsync]");
                return ProcessResult.Error(errorMessage);
            }

            return ProcessResult.Success;
        }

        /// <summary>
        /// Upgrade: download, optional licence, stop the service, export from the old version,
        /// unpack the new version, pre-import, import, create or repoint the service, set EEServer,
        /// back up the old version, then start the service.
        /// </summary>
        public async Task<ProcessResult> UpgradeAsync(
            InstallationInformation installationInformation,
            IProgressReporter progressReporter,
            CancellationToken cancellationToken)
        {
            try
            {
                var component = installationInformation.Component;
                var product = installationInformation.Product;

                _progressSection.SetSection("Download " + component.Name);
                
                progressReporter.LogAndReport(
                    $"Starting upgrade for {component.Name} component at {DateTime.Now}.",
                    "[InstallEngine][UpgradeAsync]");

                progressReporter.LogAndReport(
                    $"Retrieving installer for {component.Name} component.",
                    "[InstallEngine][UpgradeAsync]");

                var (processResult, installerBytes) =
                    await RetrieveComponentAsync(progressReporter, installationInformation)
                        .ConfigureAwait(false);

                if (!processResult.IsSuccess)
                {
                    return processResult;
                }

                progressReporter.LogAndReport(
                    $"Finished retrieving component installer for {component.Name} component.",
                    "[InstallEngine][UpgradeAsync]");

                // The licence is settled before the running service is stopped, so declining
                // leaves the old install running.
                if (installationInformation.ShowLicenceAgreement)
                {
                    var (isLicenceAgreed, errorMessage) = await AcceptLicenceAgreementAsync(progressReporter, installerBytes)
                        .ConfigureAwait(false);
                    if (!isLicenceAgreed)
                    {
                        return ProcessResult.Error(errorMessage);
                    }
                }

                _progressSection.SetSection("Export");

                // The old version and its folder are found before the new files are unpacked; the
                // export and the backup both use this version.
                var previouslyInstalledVersion = _componentLocator.GetInstalledVersion(product.Name, component.Name);
                var previouslyInstalledComponentPath = _componentLocator.GetPath(
                    product.Name,
                    component.Name,
                    previouslyInstalledVersion);

                progressReporter.LogAndReport(
                    $"Stopping service for {component.Name} component.",
                    "[InstallEngine][UpgradeAsync]");

                // The result is kept, because the step that creates or repoints the service later
                // in this method depends on whether the service existed.
                var stopWindowsServiceResult = await _windowsServiceManager.StopWindowsServiceAsync(
                    "Expert Estimation Server",
                    progressReporter).ConfigureAwait(false);

                if (stopWindowsServiceResult.Result != ServiceStopResult.Success)
                {
                    // NotFound is allowed, so an upgrade can go on when no service is registered;
                    // any other stop failure ends the upgrade with the old install unchanged.
                    if (stopWindowsServiceResult.Result != ServiceStopResult.NotFound)
                    {
                        return ProcessResult.Error(stopWindowsServiceResult.ErrorMessage);
                    }

                    progressReporter.LogAndReport(
                        $"Service was not found for {component.Name} component, the uninstall can continue.",
                        "[InstallEngine][UpgradeAsync]");
                }
                else
                {
                    progressReporter.LogAndReport(
                        $"Service has successfully stopped for {component.Name} component.",
                        "[InstallEngine][UpgradeAsync]");
                }

                // A cancel here returns with the service stopped and nothing exported.
                if (cancellationToken.IsCancellationRequested)
                {
                    progressReporter.LogAndReport(
                        "Upgrade has been cancelled by the user.",
                        "[InstallEngine][UpgradeAsync]");

                    return ProcessResult.Error("Upgrade has been cancelled by the user.");
                }

                // Export runs against the old version's exe, because the new files have not been
                // unpacked yet.
                var serverExePath = GetServerExePath(previouslyInstalledComponentPath);

                progressReporter.LogAndReport($"Found installed Server for export - '{previouslyInstalledComponentPath}'", "[InstallEngine][UpgradeAsync]");

                // When the export fails, ExportAsync has already tried to restart the service, so
                // the failure is just passed on.
                var exportResult = await ExportAsync(
                        component,
                        progressReporter,
                        previouslyInstalledComponentPath,
                        serverExePath,
                        "[InstallEngine][UpgradeAsync]",
                        cancellationToken)
                    .ConfigureAwait(false);

                if (!exportResult.IsSuccess)
                {
                    return exportResult;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    progressReporter.LogAndReport(
                        "Upgrade has been cancelled by the user.",
                        "[InstallEngine][UpgradeAsync]");

                    return ProcessResult.Error("Upgrade has been cancelled by the user.");
                }

        
                // From here the old data has been exported; the old version folder is not removed
                // in this method, only backed up near the end.
                progressReporter.LogAndReport(
                    $"Finished uninstall of product {product.Name} {component.Name}.",
                    "[InstallEngine][UpgradeAsync]");

                _progressSection.SetSection("Install " + component.Name);

                progressReporter.LogAndReport(
                    $"Installing component files for {component.Name} component.",
                    "[InstallEngine][UpgradeAsync]");

                // The new folder is built from component.Version, the version being installed, so
                // it sits beside the old version's folder.
                var componentPath = _componentLocator.GetPath(product.Name, component.Name, component.Version);
                var installResult = InstallComponentFiles(
                    progressReporter,
                    installerBytes,
                    component,
                    componentPath);

                if (!installResult.IsSuccess)
                {
                    // The failure is rebuilt from its message alone; the service stays stopped and
                    // the old folder stays as it was.
                    return ProcessResult.Error(installResult.ErrorMessage);
                }

                var expertEstimationService = GetExpertEstimationService(componentPath);

                serverExePath = GetServerExePath(componentPath);
                var preImportCheck = await expertEstimationService.PreImportAsync(
                    progressReporter,
                    serverExePath,
                    "[InstallEngine][UpgradeAsync]",
                    cancellationToken);

                // The service still points at the old exe at this point, because the path is
                // updated only later, so deleting the new folder and restarting the service brings
                // the old version back.
                if (!preImportCheck.IsSuccess)
                {
                     PerformCleanupOnFailure(
                        progressReporter,
                        "[InstallEngine][UpgradeAsync]",
                        componentPath,
                        component.Name,
                        "Pre Import");

                    await RestartPreExistingServiceAsync(progressReporter, component, "[InstallEngine][UpgradeAsync]").ConfigureAwait(false);

                    return preImportCheck;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    progressReporter.LogAndReport(
                        "Upgrade has been cancelled by the user.",
                        "[InstallEngine][UpgradeAsync]");

                    return ProcessResult.Error("Upgrade has been cancelled by the user.");
                }

                progressReporter.LogAndReport(
                    $"Importing projects for {component.Name} component.",
                    "[InstallEngine][UpgradeAsync]");

                var importResult = await expertEstimationService.ImportAsync(
                    progressReporter,
                    serverExePath,
                    "[InstallEngine][UpgradeAsync]",
                    cancellationToken).ConfigureAwait(false);

                // The new folder is removed and the old service restarted only when the error text
                // marks a pre-import problem; other import failures return with the new folder in
                // place and the service stopped.
                if (!importResult.IsSuccess)
                {
                    if (HasPreImportException(importResult))
                    {
                        PerformCleanupOnFailure(
                            progressReporter,
                            "[InstallEngine][UpgradeAsync]",
                            componentPath,
                            component.Name,
                            "Import");

                        await RestartPreExistingServiceAsync(progressReporter, component, "[InstallEngine][UpgradeAsync]").ConfigureAwait(false);
                    }

                    return importResult;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    progressReporter.LogAndReport(
                        "Upgrade has been cancelled by the user.",
                        "[InstallEngine][UpgradeAsync]");

                    return ProcessResult.Error("Upgrade has been cancelled by the user.");
                }

                // The stop result from earlier decides the step: NotFound means no service exists,
                // so one is created; otherwise the existing service is repointed to the new exe.
                if (stopWindowsServiceResult.Result == ServiceStopResult.NotFound)
                {
                    progressReporter.LogAndReport($"Service not found, will create", "[InstallEngine][UpgradeAsync]");

                    var createServiceResult = _windowsServiceManager.CreateService("Expert Estimation Server", serverExePath);

                    if (!createServiceResult.IsSuccess)
                    {
                        progressReporter.LogAndReport($"Creating service - Expert Estimation Server failed. {createServiceResult.ErrorMessage}", "[InstallEngine][UpgradeAsync]");

                        return createServiceResult;
                    }
                }
                else
                {
                    progressReporter.LogAndReport($"Updating existing service path", "[InstallEngine][UpgradeAsync]");

                    var updateServiceResult = _windowsServiceManager.TrySetWindowsServicePath("Expert Estimation Server", serverExePath);

                    if (updateServiceResult.IsSuccess)
                    {
                        progressReporter.LogAndReport($"Service path updated successfully", "[InstallEngine][UpgradeAsync]");

                        progressReporter.LogAndReport("Configuring https Certificate", "[InstallEngine][UpgradeAsync]");

                        // Runs only after the path update succeeds; a certificate failure is
                        // logged and the upgrade goes on.
                        var certificateResult = _windowsServiceManager.TryInstallCertificate(serverExePath);
                        
                        if(!certificateResult.IsSuccess)
                            progressReporter.LogAndReport($"Failed to configure certificate {certificateResult.ErrorMessage}", "[InstallEngine][UpgradeAsync]");
                    }
                    else
                    {
                        progressReporter.LogAndReport($"Service path failed to update", "[InstallEngine][UpgradeAsync]");
                        return updateServiceResult;
                    }
                }

                // EEServer moves to the new version folder before the backup and the service
                // start.
                SetServerEnvironmentVariable(progressReporter, componentPath, "[InstallEngine][UpgradeAsync]");
                
                progressReporter.LogAndReport(
                    $"Starting backup of product {product.Name} {component.Name}.",
                    "[InstallEngine][UpgradeAsync]");
                // The previous version is backed up after the service already points at the new
                // exe; a failed backup is only reported, and the upgrade still goes on to start
                // the service.
                var backupResult = BackupComponent(progressReporter, product, component, previouslyInstalledVersion);
                // A cancel here returns with the service repointed but not started.
                if (cancellationToken.IsCancellationRequested)
                {
                    progressReporter.LogAndReport(
                        "Upgrade has been cancelled by the user.",
                        "[InstallEngine][UpgradeAsync]");

                    return ProcessResult.Error("Upgrade has been cancelled by the user.");
                }

                progressReporter.LogAndReport(
                    $"Backup of product {product.Name} {component.Name} {(backupResult.IsSuccess ? "completed successfully" : "failed")}.",
                    "[InstallEngine][UpgradeAsync]");

                var startWindowsServiceResult = await _windowsServiceManager.StartWindowsServiceAsync(
                    "Expert Estimation Server",
                    progressReporter).ConfigureAwait(false);

                // Any start result other than Success fails the upgrade; the new files, service
                // path and EEServer are not reverted.
                if (startWindowsServiceResult.Result != ServiceStartResult.Success)
                {
                    progressReporter.LogAndReport(
                        $"Service for {component.Name} component has failed to start. {startWindowsServiceResult.Result}",
                        "[InstallEngine][UpgradeAsync]");

                    return ProcessResult.Error(startWindowsServiceResult.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "An unexpected error occurred." + Environment.NewLine + ex.Message;
                progressReporter.LogErrorAndReport(ex, errorMessage, "[InstallEngine][UpgradeAsync]");
                return ProcessResult.Error(errorMessage);
            }

            return ProcessResult.Success;
        }

        /// <summary>
        /// Tells whether an import failure message names a pre-import problem, by case-insensitive
        /// search for one of three spellings; e.g. "PREIMPORT step failed" gives true, "Import
        /// timed out" gives false, and a null message gives false.
        /// </summary>
        private static bool HasPreImportException(ProcessResult importResult)
        {
            if (importResult.ErrorMessage == null)
            {
                return false;
            }

            return importResult.ErrorMessage.Contains("Pre-\"Import\"", StringComparison.InvariantCultureIgnoreCase) ||
                   importResult.ErrorMessage.Contains("PreImport", StringComparison.InvariantCultureIgnoreCase) ||
                   importResult.ErrorMessage.Contains("Pre-Import", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Uninstall: stop the service, export from the installed version, delete the service and
        /// clear EEServer if it was running, then back up the installed version; this method has no
        /// catch of its own.
        /// </summary>
        public async Task<ProcessResult> UninstallAsync(
            InstallationInformation installationInformation,
            IProgressReporter progressReporter,
            CancellationToken cancellationToken)
        {
            var component = installationInformation.Component;
            var product = installationInformation.Product;

            _progressSection.SetSection("Uninstall " + component.Name);

            // Read before the service is stopped; this is the version passed to the backup at the
            // end.
            var currentlyInstalledVersion = _componentLocator.GetInstalledVersion(product.Name, component.Name);

            progressReporter.LogAndReport(
                $"Starting uninstall of {product.Name} {component.Name} at {DateTime.Now}.",
                "[InstallEngine][UninstallAsync]");

            progressReporter.LogAndReport(
                $"Stopping service for {component.Name} component.",
                "[InstallEngine][UninstallAsync]");

            var stopWindowsServiceResult = await _windowsServiceManager.StopWindowsServiceAsync(
                "Expert Estimation Server",
                progressReporter).ConfigureAwait(false);

            // As in an upgrade, a missing service is not an error; any other stop failure ends the
            // uninstall before the export.
            if (stopWindowsServiceResult.Result != ServiceStopResult.Success)
            {
                if (stopWindowsServiceResult.Result != ServiceStopResult.NotFound)
                {
                    return ProcessResult.Error(stopWindowsServiceResult.ErrorMessage);
                }

                progressReporter.LogAndReport(
                    $"Service was not found for {component.Name} component, the uninstall can continue.",
                    "[InstallEngine][UninstallAsync]");
            }
            else
            {
                progressReporter.LogAndReport(
                    $"Service has successfully stopped for {component.Name} component.",
                    "[InstallEngine][UninstallAsync]");
            }

            // A cancel here leaves the service stopped and nothing exported.
            if (cancellationToken.IsCancellationRequested)
            {
                progressReporter.LogAndReport(
                    "Uninstall has been cancelled.",
                    "[InstallEngine][UninstallAsync]");

                return ProcessResult.Error("Uninstall has been cancelled.");
            }

            var installedVersion = _componentLocator.GetInstalledVersion(product.Name, component.Name);

            var installedComponentPath = _componentLocator.GetPath(
                product.Name,
                component.Name,
                installedVersion);

            var serverExePath = GetServerExePath(installedComponentPath);

            progressReporter.LogAndReport($"Found installed Server for export - '{installedComponentPath}'", "[InstallEngine][UninstallAsync]");

            var exportResult = await ExportAsync(
                component,
                progressReporter,
                installedComponentPath,
                serverExePath,
                "[InstallEngine][UninstallAsync]",
                cancellationToken)
            .ConfigureAwait(false);

            // On export failure ExportAsync has already tried to restart the service, so the
            // uninstall ends with the old install still in service.
            if (!exportResult.IsSuccess)
            {
                return exportResult;
            }

            // The service is deleted only when the stop succeeded; if it was NotFound, no delete
            // is tried and EEServer is left as it is.
            if (stopWindowsServiceResult.Result == ServiceStopResult.Success)
            {
                progressReporter.LogAndReport(
                    "Deleting service - Expert Estimation Server.",
                    "[InstallEngine][UninstallAsync]");

                var deleteServiceResult = _windowsServiceManager.DeleteService("Expert Estimation Server", serverExePath);

                if (!deleteServiceResult.IsSuccess)
                {
                    progressReporter.LogAndReport($"Deleting service - Expert Estimation Server failed. {deleteServiceResult.ErrorMessage}", "[InstallEngine][UninstallAsync]");
                    progressReporter.LogAndReport("Aborting process", "[InstallEngine][UninstallAsync]");

                    // Returning here leaves the service stopped but registered, and EEServer
                    // unchanged.
                    return deleteServiceResult;
                }
                else
                {
                    progressReporter.LogAndReport(
                        "Deleted service - Expert Estimation Server.",
                        "[InstallEngine][UninstallAsync]");
                    // Passing null tells SetServerEnvironmentVariable to log the clearing wording,
                    // and the null value is passed to the environment call.
                    SetServerEnvironmentVariable(progressReporter, null, "[InstallEngine][UninstallAsync]");
                }
            }

            progressReporter.LogAndReport(
                $"Starting backup of product {product.Name} {component.Name}.",
                "[InstallEngine][UninstallAsync]");

            // Unlike in an upgrade, a failed backup fails the uninstall, though the service has
            // already been deleted by then.
            var backupResult = BackupComponent(progressReporter, product, component, currentlyInstalledVersion);
            if (!backupResult.IsSuccess)
            {
                return backupResult;
            }

            progressReporter.LogAndReport(
                $"Finished backup of product {product.Name} {component.Name}.",
                "[InstallEngine][UninstallAsync]");

            progressReporter.LogAndReport(
                $"Finished uninstall of product {product.Name} {component.Name}.",
                "[InstallEngine][UninstallAsync]");

            return ProcessResult.Success;
        }

        /// <summary>
        /// Exports data through the service chosen for the installed folder; on failure it tries to
        /// start the service again so the stopped server comes back, then returns the export result
        /// whether or not the start worked.
        /// </summary>
        public async Task<ProcessResult> ExportAsync(
            ComponentDescription component,
            IProgressReporter progressReporter,
            string installedComponentPath,
            string serverExePath,
            string logMessagePrefix,
            CancellationToken cancellationToken)
        {
            var expertEstimationService = GetExpertEstimationService(installedComponentPath);

            var exportResult = await expertEstimationService.ExportAsync(
                    progressReporter,
                    serverExePath,
                    logMessagePrefix,
                    cancellationToken)
                .ConfigureAwait(false);
            
            if (!exportResult.IsSuccess)
            {
                progressReporter.LogAndReport(
                    $"Export failed for {component.Name} component, the service will be restarted.",
                    logMessagePrefix);

                progressReporter.LogAndReport(
                    $"Starting service for {component.Name} component.",
                    logMessagePrefix);

                var startWindowsServiceResult = await _windowsServiceManager.StartWindowsServiceAsync(
                    "Expert Estimation Server",
                    progressReporter).ConfigureAwait(false);

                // A failed restart is not logged here, and it does not change the result; the
                // caller only sees the export failure.
                if (startWindowsServiceResult.Result == ServiceStartResult.Success)
                {
                    progressReporter.LogAndReport(
                        $"Service has successfully started for {component.Name} component.",
                        logMessagePrefix);
                }

                return exportResult;
            }

            return exportResult;
        }

        /// <summary>
        /// Starts the service again after a failed upgrade step and logs only a successful start; a
        /// start failure is neither logged nor returned, so the caller's own error result stands.
        /// </summary>
        private async Task RestartPreExistingServiceAsync(IProgressReporter progressReporter, ComponentDescription component, string logMessagePrefix)
        {
            var startWindowsServiceResult = await _windowsServiceManager.StartWindowsServiceAsync(
                "Expert Estimation Server",
                progressReporter).ConfigureAwait(false);

            if (startWindowsServiceResult.Result == ServiceStartResult.Success)
            {
                progressReporter.LogAndReport(
                    $"Service has successfully restarted for {component.Name} component.",
                    logMessagePrefix);
            }

        }

        /// <summary>
        /// Picks the first registered service whose ServerType is Legacy; if none is registered, it
        /// throws InvalidOperationException, which the install and upgrade catch blocks turn into
        /// an error result.
        /// </summary>
        private IExpertEstimationService GetExpertEstimationService(string componentPath)
        {
            var hasManifest = _manifestParser.HasManifest(componentPath);

            var serverType = ServerType.Legacy;

            var expertEstimationService = _expertEstimationServices.FirstOrDefault(item => item.ServerType == serverType);

            if (expertEstimationService == null)
            {
                throw new InvalidOperationException($"Cannot find Expert Estimation Service. HasManifest {hasManifest}");
            }

            return expertEstimationService;
        }

        /// <summary>
        /// Deletes the newly unpacked version folder after a failed step, so only the previous
        /// version's folder is left.
        /// </summary>
        private void PerformCleanupOnFailure(
            IProgressReporter progressReporter,
            string logMessagePrefix,
            string componentPath,
            string componentName,
            string action)
        {
            progressReporter.LogAndReport(
                $"{action} failed for {componentName} component reverting to previously installed version.",
                logMessagePrefix);

            // Perform cleanup on install failure
            var directory = _fileSystem.DirectoryInfo.New(componentPath);
            // A folder that is already gone needs no cleanup, so the method returns without
            // logging completion.
            if (!directory.Exists)
            {
                return;
            }

            progressReporter.LogAndReport(
                $"Removing folder {componentPath}.",
                logMessagePrefix);

            // A failed delete is logged but not rethrown, so the caller still returns the original
            // failure rather than this exception.
            try
            {
                directory.Delete(recursive: true);
                progressReporter.LogAndReport(
                    $"Cleanup complete.",
                    logMessagePrefix);
            }
            catch (Exception ex)
            {
                progressReporter.LogErrorAndReport(ex, "Failed to delete server folder", logMessagePrefix);
            }
        }

        /// <summary>
        /// Sets EEServer at machine scope to the component folder, or passes null when
        /// uninstalling; the log lines use the clearing wording only when the path is null.
        /// </summary>
        private void SetServerEnvironmentVariable(
            IProgressReporter progressReporter,
            string? componentPath,
            string logMessagePrefix)
        {
            var log = componentPath == null? $"Clearing environment variable EEServer." : $"Setting environment variable EEServer value - '{componentPath}'.";
            progressReporter.LogAndReport(
                log,
                logMessagePrefix);

            _systemEnvironment.SetEnvironmentVariable("EEServer", componentPath, EnvironmentVariableTarget.Machine);

            log = componentPath == null ? $"Environment variable EEServer cleared."  : $"Environment variable EEServer set.";
            
            progressReporter.LogAndReport(
                log,
                logMessagePrefix);
        }

        /// <summary>
        /// Public and static, so it needs no instance; it is called with the old version's folder
        /// for export and with the new folder for pre-import, import and the service.
        /// </summary>
        public static string GetServerExePath(string componentPath)
        {
            // This combines the folder with the fixed executable name. For example, "C:\Srv\1.2"
            // becomes "C:\Srv\1.2\Calretec.ExpertEstimation.Server.exe".
            return System.IO.Path.Combine(componentPath, "Calretec.ExpertEstimation.Server.exe");
        }
    }
}
