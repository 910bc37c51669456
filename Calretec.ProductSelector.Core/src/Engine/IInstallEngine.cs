/*
 * Contract for an engine bound to one InstallComponentType. It installs, upgrades or uninstalls
 * the component and product held in InstallationInformation. Each operation reports progress,
 * takes a cancellation token and returns a ProcessResult.
 */
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Enums;

namespace Calretec.ProductSelector.Core.Engine;

public interface IInstallEngine
{
    InstallComponentType InstallationType { get; }

    Task<ProcessResult> InstallAsync(
        InstallationInformation installationInformation,
        IProgressReporter progressReporter,
        CancellationToken cancellationToken);

    Task<ProcessResult> UpgradeAsync(
        InstallationInformation installationInformation,
        IProgressReporter progressReporter,
        CancellationToken cancellationToken);

    Task<ProcessResult> UninstallAsync(
        InstallationInformation installationInformation,
        IProgressReporter progressReporter,
        CancellationToken cancellationToken);
}
