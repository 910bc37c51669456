/*
 * Shared install steps for derived engines, each returning a ProcessResult instead of letting
 * exceptions escape. AcceptLicenceAgreementAsync and InstallComponentFiles take the bytes that
 * RetrieveComponentAsync produces, so retrieval has to succeed before either can run.
 * BackupComponent moves an existing versioned install out of the way. InstallComponentFiles then
 * clears or creates the target folder and extracts the archive into it. Every step logs through
 * the reporter extensions and tags each line with the class and method name.
 */
using System;
using System.Threading.Tasks;

using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Models;

namespace Calretec.ProductSelector.Core.Engine;

using System;
using System.IO;
using System.IO.Abstractions;
using System.Threading.Tasks;

using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core.Models;

public abstract class InstallEngineBase
{
  /// <summary>
  /// Progress section headings for derived engines; nothing in this class reads them.
  /// </summary>
  protected const string DownloadSectionHeading = "Download";
  protected const string InstallSectionHeading = "Install";
  protected const string UpgradeSectionHeading = "Upgrade";
  protected const string UninstallSectionHeading = "Uninstall";

  /// <summary>
  /// Injected once and used by every step; none of them is checked for null here.
  /// </summary>
  private readonly IComponentRetriever _componentRetriever;
  private readonly ILicenceAgreementProcessor _licenceAgreementProcessor;
  private readonly IComponentLocator _componentLocator;
  private readonly IFileSystem _fileSystem;
  private readonly IZipExtractor _zipExtractor;

#pragma warning disable RCS1163
  protected InstallEngineBase(
    IComponentRetriever componentRetriever,
    ILicenceAgreementProcessor licenceAgreementProcessor,
    IComponentLocator componentLocator,
    IFileSystem fileSystem,
    IZipExtractor zipExtractor
  )
  {
    _componentRetriever = componentRetriever;
    _licenceAgreementProcessor = licenceAgreementProcessor;
    _componentLocator = componentLocator;
    _fileSystem = fileSystem;
    _zipExtractor = zipExtractor;
  }
#pragma warning restore RCS1163

  /// <summary>
  /// Catches any exception from the retriever, including file-read failures for offline components.
  /// It logs the failure with the component name and returns an error result paired with null
  /// bytes, so callers must check the result before touching the bytes.
  /// </summary>
  protected async Task<(ProcessResult processResult, byte[] installerBytes)> RetrieveComponentAsync(
    IProgressReporter progressReporter,
    InstallationInformation installationInformation
  )
  {
    byte[] installerBytes;

    try
    {
      installerBytes = await _componentRetriever.RetrieveComponentAsync(installationInformation, progressReporter).ConfigureAwait(false);
    }
    catch (Exception ex)
    {
      string message = "There was an error retrieving the component installer for " + installationInformation.Component.Name + " component." + Environment.NewLine + ex.Message;

      // The overload that takes the exception adds ex.Message to the text shown to the user, on
      // top of the message built above.
      progressReporter.LogErrorAndReport(ex, message, "[" + nameof(InstallEngineBase) + "][" + nameof(RetrieveComponentAsync) + "]");

      return (ProcessResult.Error(message), null);
    }

    return (ProcessResult.Success, installerBytes);
  }

  /// <summary>
  /// The processor shows the licence agreement found in the installer bytes. The result is (true,
  /// empty string) when it is agreed to and otherwise (false, reason). Exceptions from the
  /// processor are not caught here.
  /// </summary>
  protected async Task<(bool, string)> AcceptLicenceAgreementAsync(
    IProgressReporter progressReporter,
    byte[] installerBytes
  )
  {
    progressReporter.LogAndReport("Loading licence agreement.", "[" + nameof(InstallEngineBase) + "][" + nameof(AcceptLicenceAgreementAsync) + "]");

    bool confirmed = await _licenceAgreementProcessor.ProcessLicenceAgreementAsync(installerBytes).ConfigureAwait(false);

    if (!confirmed)
    {
      progressReporter.LogAndReport("Licence agreement was not agreed to.", "[" + nameof(InstallEngineBase) + "][" + nameof(AcceptLicenceAgreementAsync) + "]");

      return (false, "Licence agreement was not agreed to.");
    }

    progressReporter.LogAndReport("Licence agreement was agreed to.", "[" + nameof(InstallEngineBase) + "][" + nameof(AcceptLicenceAgreementAsync) + "]");

    return (true, string.Empty);
  }

  /// <summary>
  /// Moves the installed version's folder to Backup under ComponentLocator.BasePath. For example,
  /// product P, component Shell and version 1.2.3 end up in BasePath\Backup\P\Shell\Shell.1.2.3.
  /// </summary>
  protected ProcessResult BackupComponent(
    IProgressReporter progressReporter,
    ProductDescription product,
    ComponentDescription component,
    Version currentlyInstalledVersion
  )
  {
    string installDirectory = _componentLocator.GetPath(product.Name, component.Name, currentlyInstalledVersion);

    // Path to backup component
    string backupPath = Path.Combine(ComponentLocator.BasePath, "Backup", product.Name, component.Name, $"{component.Name}.{currentlyInstalledVersion}");

    try
    {
      // A missing install folder is thrown as InstallationException so that the general catch
      // below turns it into an error result.
      if (!_fileSystem.Directory.Exists(installDirectory))
      {
        throw new InstallationException("Could not locate installation directory for product " + product.Name + " " + component.Name);
      }

      IDirectoryInfo backupPathInfo = _fileSystem.DirectoryInfo.New(backupPath);

      // Remove existing backup directory for this [versioned] install
      if (backupPathInfo.Exists)
      {
        // Any old backup of the same version is deleted first, because a directory move fails when
        // its destination already exists.
        backupPathInfo.Delete(true);
      }

      // Verify parent directory structure exists for backup process
      if (backupPathInfo.Parent?.Exists == false)
      {
        // The parent chain must exist before the move; for a root path Parent is null, the
        // comparison yields null rather than false, and creation is skipped.
        backupPathInfo.Parent.Create();
      }

      // Move [versioned] current installation files to backup path
      _fileSystem.DirectoryInfo.New(installDirectory).MoveTo(backupPath);


      return ProcessResult.Success;
    }
    catch (IOException ioExc)
    {
      // The IOException branch also asks the user to close running instances of the component,
      // since files held open by another process surface as IOException.
      var message = $"Failed to perform backup for product {product.Name} {component.Name}." + Environment.NewLine + ioExc.Message +
                    Environment.NewLine + "Please close all running instances of the " + product.Name + " " + component.Name;

      progressReporter.LogErrorAndReport(ioExc, message, "[" + nameof(InstallEngineBase) + "][" + nameof(BackupComponent) + "]");

      return ProcessResult.Error(message);
    }
    catch (Exception ex)
    {
      var message = $"Failed to perform backup for product {product.Name} {component.Name}." + Environment.NewLine + ex.Message;

      progressReporter.LogErrorAndReport(ex, message, "[" + nameof(InstallEngineBase) + "][" + nameof(BackupComponent) + "]");

      return ProcessResult.Error(message);
    }
  }

  /// <summary>
  /// Replaces the contents of targetPath with the archive. An existing folder is emptied in place
  /// and a missing one is created before extraction. Any failure returns an error result, and files
  /// already deleted are not restored.
  /// </summary>
  protected ProcessResult InstallComponentFiles(
    IProgressReporter progressReporter,
    byte[] content,
    ComponentDescription component,
    string targetPath
  )
  {
    try
    {
      progressReporter.LogAndReport("Installing component files for " + component.Name + " component.", "[" + nameof(InstallEngineBase) + "][" + nameof(InstallComponentFiles) + "]");

      IDirectoryInfo targetPathInfo = _fileSystem.DirectoryInfo.New(targetPath);

      if (targetPathInfo.Exists)
      {
        progressReporter.LogAndReport("Clearing existing install directory - " + targetPath + ".", "[" + nameof(InstallEngineBase) + "][" + nameof(InstallComponentFiles) + "]");

        // DirectoryInfoExtensions.Empty removes all files and subfolders but keeps the folder
        // itself.
        targetPathInfo.Empty();
      }
      else
      {
        progressReporter.LogAndReport("Creating install directory - " + targetPath + ".", "[" + nameof(InstallEngineBase) + "][" + nameof(InstallComponentFiles) + "]");

        targetPathInfo.Create();
      }

      progressReporter.LogAndReport("Extracting component to install directory - " + targetPath + ".", "[" + nameof(InstallEngineBase) + "][" + nameof(InstallComponentFiles) + "]");

      _zipExtractor.Extract(progressReporter, content, targetPath);
    }
    catch (Exception ex)
    {
      var message = "Installing component files for " + component.Name + " component has failed." + Environment.NewLine + ex.Message;

      progressReporter.LogErrorAndReport(ex, message, "[" + nameof(InstallEngineBase) + "][" + nameof(InstallComponentFiles) + "]");

      return ProcessResult.Error(message);
    }

    return ProcessResult.Success;
  }

}
