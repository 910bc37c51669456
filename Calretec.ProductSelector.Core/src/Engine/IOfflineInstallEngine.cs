/*
 * Declares the operations for installing, upgrading and uninstalling a product from a local
 * install file described by a Manifest: the three changes complete asynchronously with a
 * ProcessResult, while the install-or-upgrade check and installation information are returned
 * synchronously.
 */
using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.Core.Engine;

public interface IOfflineInstallEngine
{
    Task<ProcessResult> InstallAsync(string installFilePath, bool agreeEula, Manifest manifest);

    Task<ProcessResult> UpgradeAsync(string installFilePath, bool agreeEula, Manifest manifest);

    Task<ProcessResult> UninstallAsync(Manifest manifest);

    InstallationInformation GetInstallationInformation(
        Manifest manifest,
        string installFilePath,
        bool showLicenceAgreement);

    (bool CanProceed, string ErrorMessage, string ProceedMessage, bool IsUpgrade) CheckForInstallOrUpgrade(
        Manifest manifest);
}
