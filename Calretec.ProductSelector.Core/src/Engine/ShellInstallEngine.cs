/*
 * Installs, upgrades and uninstalls a shell-type component. It combines base-class steps (fetching
 * installer bytes, licence acceptance, file extraction, backup) with shortcut handling. Install
 * and upgrade both fetch the installer and optionally ask for licence acceptance. They then call
 * InstallInternal, which writes the files and creates shortcuts. Upgrade records the installed
 * version and removes shortcuts before installing, and backs up that earlier version only after
 * the new install succeeds. The shared progress section is set to Download, Uninstall or Install
 * before each phase, and failures come back as ProcessResult errors rather than exceptions.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Enums;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Infrastructure;
using File = System.IO.File;

namespace Calretec.ProductSelector.Core.Engine;

public sealed class ShellInstallEngine : InstallEngineBase, IInstallEngine
{
    /// <summary>
    /// Also handed to the base class. Here it reads the installed version and the destination path
    /// for new files.
    /// </summary>
    private readonly IComponentLocator _componentLocator;
    private readonly IShortcutFactory _shortcutFactory;
    /// <summary>
    /// Holds the current phase title shown to the user; each public method updates it as it moves
    /// between phases.
    /// </summary>
    private readonly IProgressSection _progressSection;

    public ShellInstallEngine(IComponentRetriever componentRetriever,
        ILicenceAgreementProcessor licenceAgreementProcessor,
        IComponentLocator componentLocator,
        IShortcutFactory shortcutFactory,
        IFileSystem fileSystem,
        IZipExtractor zipExtractor,
        IProgressSection progressSection)
        : base(componentRetriever, licenceAgreementProcessor, componentLocator, fileSystem, zipExtractor)
    {
        _componentLocator = componentLocator;
        _shortcutFactory = shortcutFactory;
        _progressSection = progressSection;
    }

    public InstallComponentType InstallationType => InstallComponentType.Shell;

    public async Task<ProcessResult> InstallAsync(
        InstallationInformation installationInformation,
        IProgressReporter progressReporter,
        CancellationToken cancellationToken)
    {
        try
        {
            var component = installationInformation.Component;

            // Set before any work starts, so retrieval progress appears under the Download phase.
            _progressSection.SetSection($"Download {component.Name}");

            progressReporter.LogAndReport(
                $"Starting installation for {component.Name} component at {DateTime.Now}.",
                "[ShellInstallEngine][InstallAsync]");

            progressReporter.LogAndReport(
                $"Retrieving component installer for {component.Name} component.",
                "[ShellInstallEngine][InstallAsync]");

            // On failure the base result is returned unchanged, so its own error message reaches
            // the caller.
            var (retrieveComponentResult, installerBytes) = await RetrieveComponentAsync(
                    progressReporter,
                    installationInformation)
                .ConfigureAwait(false);

            if (!retrieveComponentResult.IsSuccess) return retrieveComponentResult;

            progressReporter.LogAndReport(
                $"Finished retrieving component installer for {component.Name} component.",
                "[ShellInstallEngine][InstallAsync]");

            if (installationInformation.ShowLicenceAgreement)
            {
                // Receives the downloaded installer bytes. A refusal returns an error before any
                // files are written or shortcuts created.
                var (validateLicenceAccepted, errorMessage) = await AcceptLicenceAgreementAsync(
                        progressReporter,
                        installerBytes)
                    .ConfigureAwait(false);
                if (!validateLicenceAccepted) return ProcessResult.Error(errorMessage);
            }

            _progressSection.SetSection($"Install {component.Name}");

            // Uses the product and component from installationInformation; files go to the path
            // for the component's own version.
            var installResult = InstallInternal(
                progressReporter,
                installationInformation.Product,
                component,
                installerBytes);

            if (!installResult.IsSuccess)
                return installResult;

            progressReporter.LogAndReport(
                $"Finished installation for {component.Name} component.",
                "[ShellInstallEngine][InstallAsync]");
        }
        catch (Exception e)
        {
            // Any exception, including one thrown by the shortcut factory, is logged and turned
            // into an error result, so this method does not throw.
            var errorMessage = $"An unexpected error occurred.{Environment.NewLine}{e.Message}";
            progressReporter.LogErrorAndReport(
                e,
                errorMessage,
                "[ShellInstallEngine][InstallAsync]");

            return ProcessResult.Error(errorMessage);
        }

        return ProcessResult.Success;
    }

    public async Task<ProcessResult> UpgradeAsync(
        InstallationInformation installationInformation,
        IProgressReporter progressReporter,
        CancellationToken cancellationToken)
    {
        try
        {
            var component = installationInformation.Component;
            var product = installationInformation.Product;

            _progressSection.SetSection($"Download {component.Name}");

            progressReporter.LogAndReport(
                $"Starting upgrade for {component.Name} component at {DateTime.Now}.",
                "[ShellInstallEngine][UpgradeAsync]");

            progressReporter.LogAndReport(
                $"Retrieving installer for {component.Name} component.",
                "[ShellInstallEngine][UpgradeAsync]");

            var (retrieveComponentResult, installerBytes) = await RetrieveComponentAsync(
                    progressReporter,
                    installationInformation)
                .ConfigureAwait(false);

            if (!retrieveComponentResult.IsSuccess) return retrieveComponentResult;

            progressReporter.LogAndReport(
                $"Finished retrieving component installer for {component.Name} component.",
                "[ShellInstallEngine][UpgradeAsync]");

            if (installationInformation.ShowLicenceAgreement)
            {
                var (validateLicenceAccepted, errorMessage) = await AcceptLicenceAgreementAsync(
                        progressReporter,
                        installerBytes)
                    .ConfigureAwait(false);
                if (!validateLicenceAccepted) return ProcessResult.Error(errorMessage);
            }

            // The uninstall phase of an upgrade only removes shortcuts; it does not delete the
            // previous files.
            _progressSection.SetSection($"Uninstall {component.Name}");

            // Read before InstallInternal runs, so the version later passed to BackupComponent is
            // the one present when the upgrade started.
            var currentlyInstalledVersion =
                _componentLocator.GetInstalledVersion(product.Name, component.Name);

            progressReporter.LogAndReport(
                $"Removing shortcut.",
                "[ShellInstallEngine][UpgradeAsync]");

            _shortcutFactory.RemoveShortcuts(product);

            progressReporter.LogAndReport(
                "Shortcut removed.",
                "[ShellInstallEngine][UpgradeAsync]");

            progressReporter.LogAndReport(
                $"Finished uninstall of product {product.Name} {component.Name}.",
                "[ShellInstallEngine][UpgradeAsync]");

            _progressSection.SetSection($"Install {component.Name}");

            var installResult = InstallInternal(
                progressReporter,
                product,
                component,
                installerBytes);

            if (!installResult.IsSuccess)
                return installResult;

            progressReporter.LogAndReport(
                "Starting backup of product " + product.Name + " " + component.Name + ".",
                "[ShellInstallEngine][UpgradeAsync]");

            // The backup runs after the new install. A backup failure therefore returns an error
            // while the new files and shortcuts are already in place.
            var backupResult = BackupComponent(
                progressReporter,
                product,
                component,
                currentlyInstalledVersion);

            if (!backupResult.IsSuccess)
                return ProcessResult.Error(backupResult.ErrorMessage);

            progressReporter.LogAndReport(
                "Finished backup of product " + product.Name + " " + component.Name + ".",
                "[ShellInstallEngine][UpgradeAsync]");
        }
        catch (Exception e)
        {
            var errorMessage = $"An unexpected error occurred.{Environment.NewLine}{e.Message}";
            progressReporter.LogErrorAndReport(
                e,
                errorMessage,
                "[ShellInstallEngine][UpgradeAsync]");

            return ProcessResult.Error(errorMessage);
        }

        return ProcessResult.Success;
    }

    public async Task<ProcessResult> UninstallAsync(
        InstallationInformation installationInformation,
        IProgressReporter progressReporter,
        CancellationToken cancellationToken)
    {
        // This method has no catch block, unlike install and upgrade, so an exception from the
        // locator, the backup or shortcut removal reaches the caller.
        var component = installationInformation.Component;
        var product = installationInformation.Product;

        var currentlyInstalledVersion =
            _componentLocator.GetInstalledVersion(product.Name, component.Name);

        _progressSection.SetSection($"Uninstall {component.Name}");

        // If the token is cancelled during this delay, the method throws before the backup or any
        // shortcut removal has run.
        await Task.Delay(250, cancellationToken); // so it "looks like" something is happening.

        progressReporter.LogAndReport(
            $"Starting uninstall of {product.Name} {component.Name} at {DateTime.Now}.",
            "[ShellInstallEngine][UninstallAsync]");

        progressReporter.LogAndReport(
            $"Starting backup of product {product.Name} {component.Name} {component.Version}.",
            "[ShellInstallEngine][UninstallAsync]");

        // The backup comes first. If it fails, the method returns before the shortcuts are
        // removed.
        var backupComponentResult =
            BackupComponent(progressReporter, product, component, currentlyInstalledVersion);

        if (!backupComponentResult.IsSuccess)
            return ProcessResult.Error(backupComponentResult.ErrorMessage);

        progressReporter.LogAndReport(
            "Finished backup of product " + product.Name + " " + component.Name + ".",
            "[ShellInstallEngine][UninstallAsync]");

        progressReporter.LogAndReport(
            // ReSharper disable once StringLiteralTypo
            $"Removing shortcut.",
            "[ShellInstallEngine][UninstallAsync]");

        // The shortcuts are the only thing this method removes; it does not delete the component's
        // files.
        _shortcutFactory.RemoveShortcuts(product);

        progressReporter.LogAndReport(
            "Shortcut removed.",
            "[ShellInstallEngine][UninstallAsync]");

        progressReporter.LogAndReport(
            $"Finished uninstall of product {product.Name} {component.Name} {component.Version}.",
            "[ShellInstallEngine][UninstallAsync]");

        return ProcessResult.Success;
    }

    private ProcessResult InstallInternal(
        IProgressReporter progressReporter,
        ProductDescription product,
        ComponentDescription component,
        byte[] installerBytes)
    {
        // The path is keyed by the version being installed (component.Version), not the installed
        // one. Different versions can therefore sit side by side.
        var destinationPath = _componentLocator.GetPath(product.Name, component.Name, (Version)component.Version);

        var installResult = InstallComponentFiles(
            progressReporter,
            installerBytes,
            component,
            destinationPath);

        if (!installResult.IsSuccess)
            return ProcessResult.Error(installResult.ErrorMessage);

        progressReporter.LogAndReport(
            $"Creating shortcut for {component.Name} component.",
            "[ShellInstallEngine][InstallInternal]");

        // The result only changes the log text. A false value still leads to Success, while an
        // exception thrown here propagates to the caller's catch.
        var successfulShortcutCreation = _shortcutFactory.CreateShortcuts(product, component);

        progressReporter.LogAndReport(
            $"Shortcut {(successfulShortcutCreation ? string.Empty : "not")} created for {component.Name} component",
            "[ShellInstallEngine][InstallInternal]");

        return ProcessResult.Success;
    }
}
