/*
 * Installs, upgrades and uninstalls a component from a local package described by a Manifest, and
 * decides beforehand whether an install or upgrade may go ahead. Each operation turns the manifest
 * into InstallationInformation and picks the IInstallEngine matched to the manifest's component
 * name. It then hands over with no progress reporter and a token from a new
 * CancellationTokenSource that nothing here cancels. The check compares the installed version
 * reported by the component locator with the manifest version.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Serilog;

using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.Core.Engine
{
    public sealed class OfflineInstallEngine : IOfflineInstallEngine
    {
        private readonly IInstallEngine[] _installEngines;
        private readonly ILogger _logger;
        private readonly IComponentLocator _componentLocator;

        public OfflineInstallEngine(IInstallEngine[] installEngines, ILogger logger, IComponentLocator componentLocator)
        {
            _installEngines = installEngines;
            _logger = logger;
            _componentLocator = componentLocator;
        }

        public async Task<ProcessResult> InstallAsync(string installFilePath, bool agreeEula, Manifest manifest)
        {
            _logger.Information("Starting Offline Install");
            // An already accepted EULA means the licence agreement is not shown again.
            var showLicenceAgreement = !agreeEula;
            var information = GetInstallationInformation(manifest, installFilePath, showLicenceAgreement);

            var cancellation = new CancellationTokenSource();
            var installEngine = InstallEngineComponentMatcher.GetInstallEngine(_installEngines, manifest.ComponentName!);
            return await installEngine.InstallAsync(information, null, cancellation.Token);
        }

        public async Task<ProcessResult> UpgradeAsync(string installFilePath, bool agreeEula, Manifest manifest)
        {
            _logger.Information("Starting Offline Upgrade");
            var showLicenceAgreement = !agreeEula;
            var information = GetInstallationInformation(manifest, installFilePath, showLicenceAgreement);

            var installEngine = InstallEngineComponentMatcher.GetInstallEngine(_installEngines, manifest.ComponentName!);

            var cancellation = new CancellationTokenSource();
            return await installEngine.UpgradeAsync(information, null, cancellation.Token);
        }

        public InstallationInformation GetInstallationInformation(Manifest manifest, string installFilePath, bool showLicenceAgreement)
        {
            var product = new ProductDescription
            {
                Name = manifest.ProductName!
            };
            // The null-forgiving operators assume a complete manifest; the installation file path
            // travels with the component description.
            var component = new OfflineComponentDescription(manifest.ComponentName!, manifest.Version!, installFilePath);

            var information = new InstallationInformation(component, product) { ShowLicenceAgreement = showLicenceAgreement };
            return information;
        }

        public async Task<ProcessResult> UninstallAsync(Manifest manifest)
        {
            // Uninstall needs no package file, so the path is empty and the licence agreement is
            // never shown.
            var information = GetInstallationInformation(manifest, string.Empty, false);
            var installEngine = InstallEngineComponentMatcher.GetInstallEngine(_installEngines, manifest.ComponentName!);
            var cancellation = new CancellationTokenSource();
            return await installEngine.UninstallAsync(information, null, cancellation.Token);
        }

        /// <summary>
        /// CanProceed true with IsUpgrade false means a fresh install; ErrorMessage is filled only
        /// when CanProceed is false, ProceedMessage only when it is true.
        /// </summary>
        public (bool CanProceed, string ErrorMessage, string ProceedMessage, bool IsUpgrade) CheckForInstallOrUpgrade(Manifest manifest)
        {
            var installedVersion = _componentLocator.GetInstalledVersion(manifest.ProductName!, manifest.ComponentName!);
            // Parsed before the installed version is checked, so a missing or malformed manifest
            // version throws here even for a fresh install.
            var newVersion = new Version(manifest.Version!);

            if (installedVersion is null)
            {
                return (true, string.Empty, $"Install version {newVersion}", false);
            }

            // The installed value is round-tripped through its string form, so it must format as a
            // parsable version.
            var currentVersion = new Version(installedVersion.ToString());

            // Version compares part by part and counts unspecified parts as lower than zero:
            // installed 2.0 against new 2.0.0 is neither equal nor newer, so it falls through to
            // an upgrade.
            if (currentVersion == newVersion)
            {
                return (false, $"New version is the same as the installed version {currentVersion}.", string.Empty, false);
            }

            if (currentVersion > newVersion)
            {
                return (false, $"Installed version {currentVersion} is newer than the requested version {newVersion}.", string.Empty, false);
            }

            return (true, string.Empty, $"Upgrade from version {currentVersion} to {newVersion}", true);
        }
    }
}
