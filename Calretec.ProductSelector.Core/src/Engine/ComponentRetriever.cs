/*
 * Returns a component's installer archive as bytes. Offline components are read whole from their
 * local zip path. Every other component is fetched through the installer locator from the
 * configured extranet web API address, and download progress goes to the supplied reporter.
 */
using System.IO;
using System.Threading.Tasks;

using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Infrastructure;

namespace Calretec.ProductSelector.Core.Engine;

public sealed class ComponentRetriever : IComponentRetriever
{
  private readonly IComponentInstallerLocator _componentInstallerLocator;
  private readonly IApplicationConfiguration _applicationConfiguration;

  public ComponentRetriever(
    IComponentInstallerLocator componentInstallerLocator,
    IApplicationConfiguration applicationConfiguration
  )
  {
    _componentInstallerLocator = componentInstallerLocator;
    _applicationConfiguration = applicationConfiguration;
  }

  public async Task<byte[]> RetrieveComponentAsync(InstallationInformation installationInformation, IProgressReporter progressReporter)
  {
    if (installationInformation.Component is OfflineComponentDescription offlineComponent)
      return File.ReadAllBytes(offlineComponent.InstallerZipFilePath);

    // Exceptions from locating or downloading reach the caller unchanged;
    // InstallEngineBase.RetrieveComponentAsync turns them into an error result.
    return await _componentInstallerLocator.LocateAndDownloadAsync(installationInformation.Product, installationInformation.Component, _applicationConfiguration.ExtranetWebApiUrl, progressReporter).ConfigureAwait(false);
  }
}
