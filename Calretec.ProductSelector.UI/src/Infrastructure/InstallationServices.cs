/*
 * Turns user requests to install, upgrade, uninstall or install offline into DoInstallationRequest
 * messages on the event aggregator. The component actions first refuse a shell component while
 * shell instances are open. When the user is an administrator, each action publishes a switch to
 * the progress tab, then the installation request, and returns true. Without administrator rights
 * it asks the access-control service to restart elevated with the action's details and returns
 * false. A cancelled confirmation or failed check also returns false.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Mvvm;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Enums;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.UI.Messages;
using Calretec.ProductSelector.UI.Views;
using Serilog;

namespace Calretec.ProductSelector.UI.Infrastructure;

public sealed class InstallationServices(
    IEventAggregator eventAggregator,
    IOfflineInstallEngine offlineInstallEngine,
    IUserAccessControl userAccessControl,
    IShellInstanceDetector shellInstanceDetector,
    IMessageBoxService messageBoxService,
    IOpenFileDialogService fileDialogService,
    IManifestParser manifestParser,
    ILogger logger,
    IUserPreferenceStore userPreferenceStore) : IInstallationServices
{
    /// <summary>
    /// A confirmation dialog showing the target version is skipped when upgrade warnings are
    /// suppressed or the component is a shell component. Closing it without confirming returns
    /// false.
    /// </summary>
    public async Task<bool> UpgradeAsync(ComponentDescription component, ProductDescription selectedProduct)
    {
        if (CheckForShellInstancesRunning(component))
        {
            return false;
        }

        if (userAccessControl.IsUserAdministrator())
        {
            if (!userPreferenceStore.GetModel().SuppressUpgradeWarning && !component.IsShellComponent())
            {
                var view = new ConfirmUpgradeView(component.Version.ToString());

                if (!view.ShowDialog().GetValueOrDefault())
                {
                    return false;
                }
            }

            // The tab request is awaited before the installation request, so the tab change is
            // published first.
            await eventAggregator.PublishOnUIThreadAsync(new ChangeTabRequest(ShellViewTabType.Progress));

            await eventAggregator.PublishOnUIThreadAsync(new DoInstallationRequest(
                selectedProduct,
                [component],
                InstallActionType.Upgrade,
                InstallationType.Online));

            return true;
        }

        // The restart carries the product and component names, the version and the action type.
        // Nothing is published in this process.
        userAccessControl.RestartProcessAndElevate(
            selectedProduct.Name,
            component.Name,
            component.Version.ToString(),
            InstallActionType.Upgrade);

        return false;
    }

    /// <summary>
    /// Offline installs check for administrator rights first, restarting elevated with no details
    /// if they are missing. The user then picks a zip, whose manifest is loaded and checked by the
    /// offline engine before a Yes/No confirmation.
    /// </summary>
    public async Task<bool> OfflineInstallAsync()
    {
        if (!userAccessControl.IsUserAdministrator())
        {
            userAccessControl.RestartProcessAndElevate(null, null, null, null);
            return false;
        }

        // The picker shows only .zip files and opens in the user's Documents folder.
        fileDialogService.Filter = "Zip Files|*.zip";
        fileDialogService.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

        var dialogResult = fileDialogService.ShowDialog();

        if (!dialogResult)
        {
            return false;
        }

        var zipFilePath = fileDialogService.GetFullFileName();

        // A failed manifest load shows the parser's error message and stops.
        var manifestResult = manifestParser.TryLoadManifest(zipFilePath, out var manifest);

        if (!manifestResult.IsSuccess)
        {
            messageBoxService.Show(
                "Error loading manifest.\r\n" + manifestResult.ErrorMessage,
                "Load Manifest",
                MessageBoxButton.OK,
                MessageBoxImage.Error);

            return false;
        }

        // The engine decides whether the package is an install or an upgrade. Its display message
        // becomes the confirmation text and is logged once the user accepts.
        var (canInstallOrUpgrade, resultMessage, displayMessage, isUpgrade) =
            offlineInstallEngine.CheckForInstallOrUpgrade(manifest);

        if (!canInstallOrUpgrade)
        {
            messageBoxService.Show(
                "Cannot perform offline Install/Upgrade: " + resultMessage,
                "Offline Install/Upgrade",
                MessageBoxButton.OK,
                MessageBoxImage.Error);

            return false;
        }

        var operationType = isUpgrade ? "Upgrade" : "Installation";

        if (messageBoxService.Show(displayMessage + "\r\n\r\nDo you wish to continue?", "Offline " + operationType, MessageBoxButton.YesNo,
                MessageBoxImage.Warning) != MessageBoxResult.Yes)
        {
            return false;
        }

        logger.Information(displayMessage);

        await eventAggregator.PublishOnUIThreadAsync(new ChangeTabRequest(ShellViewTabType.Progress));

        // The product and component for the request come from information built from the manifest
        // and zip path, not from any current selection.
        var installationInformation = offlineInstallEngine.GetInstallationInformation(manifest, zipFilePath, true);

        var installActionType = isUpgrade ? InstallActionType.Upgrade : InstallActionType.Install;

        // Offline runs always use the Offline type, whether this is an install or an upgrade.
        await eventAggregator.PublishOnUIThreadAsync(new DoInstallationRequest(
            installationInformation.Product,
            [installationInformation.Component],
            installActionType,
            InstallationType.Offline));

        return true;
    }

    public async Task<bool> UninstallAsync(ComponentDescription component, ProductDescription selectedProduct)
    {
        if (CheckForShellInstancesRunning(component))
        {
            return false;
        }

        if (userAccessControl.IsUserAdministrator())
        {
            // Unlike the upgrade confirmation, this one has no preference that suppresses it.
            if (messageBoxService.Show("Are you sure you want to uninstall the " + component.Name + " component?",
                    "Uninstall component", MessageBoxButton.YesNo) !=
                MessageBoxResult.Yes)
            {
                return false;
            }

            await eventAggregator.PublishOnUIThreadAsync(new ChangeTabRequest(ShellViewTabType.Progress));

            await eventAggregator.PublishOnUIThreadAsync(new DoInstallationRequest(
                selectedProduct,
                [component],
                InstallActionType.Uninstall,
                InstallationType.Online));

            return true;
        }

        // No version is passed for an uninstall restart.
        userAccessControl.RestartProcessAndElevate(
            selectedProduct.Name,
            component.Name,
            null,
            InstallActionType.Uninstall);

        return false;
    }

    /// <summary>
    /// Same flow as upgrade but without a confirmation dialog.
    /// </summary>
    public async Task<bool> InstallAsync(ComponentDescription component, ProductDescription selectedProduct)
    {
        if (CheckForShellInstancesRunning(component))
        {
            return false;
        }

        if (userAccessControl.IsUserAdministrator())
        {
            await eventAggregator.PublishOnUIThreadAsync(new ChangeTabRequest(ShellViewTabType.Progress));

            await eventAggregator.PublishOnUIThreadAsync(new DoInstallationRequest(
                selectedProduct,
                [component],
                InstallActionType.Install,
                InstallationType.Online));

            return true;
        }

        userAccessControl.RestartProcessAndElevate(
            selectedProduct.Name,
            component.Name,
            component.Version.ToString(),
            InstallActionType.Install);

        return false;
    }

    /// <summary>
    /// Installs every component of the product in one request, without a shell-instance check. The
    /// elevated restart names the component as StartupArgsComponentType.All.
    /// </summary>
    public async Task<bool> InstallAsync(ProductDescription selectedProduct)
    {
        if (userAccessControl.IsUserAdministrator())
        {
            await eventAggregator.PublishOnUIThreadAsync(new ChangeTabRequest(ShellViewTabType.Progress));

            await eventAggregator.PublishOnUIThreadAsync(new DoInstallationRequest(
                selectedProduct,
                selectedProduct.Components.ToArray(),
                InstallActionType.Install,
                InstallationType.Online));

            return true;
        }

        userAccessControl.RestartProcessAndElevate(
            selectedProduct.Name,
            StartupArgsComponentType.All.ToString(),
            null,
            InstallActionType.Install);

        return false;
    }

    /// <summary>
    /// Returns true, after warning with the detector's message, only for a shell component while
    /// shell instances are running. Every other case returns false so the caller proceeds.
    /// </summary>
    private bool CheckForShellInstancesRunning(ComponentDescription component)
    {
        if (component.IsShellComponent())
        {
            var (shellsAreRunning, shellsOpenMessage) = shellInstanceDetector.DetectShellInstances();

            if (shellsAreRunning)
            {
                messageBoxService.Show(
                    shellsOpenMessage,
                    "Shell Instances Running",
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                return true;
            }
        }

        return false;
    }
}
