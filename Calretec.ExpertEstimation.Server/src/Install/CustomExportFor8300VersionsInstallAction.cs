namespace Calretec.ExpertEstimation.Server.Install
{
  using System;
  using System.ComponentModel;
  using System.IO;
  using System.Linq;
  using Calretec.ExpertEstimation.Extensions;
  using Calretec.ProductSelector.InstallerContracts;
  using Serilog;

  /// <summary>
  /// An install action that is responsible for export project data from old server versions in the 8300 version range.
  /// </summary>
  public class CustomExportFor8300VersionsInstallAction : ImportExportInstallAction
  {
    public override int PostInstallExecutionOrder
    {
      get
      {
        // It was decided that this action would run after the rest (i.e. after the ForcedExportForFreshInstallAction which carries out the region creation exports)
        return 1;
      }
    }

    /// <summary>
    /// Works on the newest backup folder, and only if it was created today and its name contains
    /// "1.1.83". For 8338 or 8372 it first swaps in the embedded Domain library, then runs that
    /// version's export. Any other 8300-range build is left alone.
    /// </summary>
    public override void OnPostInstall(InstallActionContext context)
    {
      if (context.InstallationPath.IsNullOrWhiteSpace() == true)
      {
        context.Reporter.ReportWithoutProgress("No installation path has been provided.");
        return;
      }

      // The backup root sits three parents above the install path, so that path must be at least
      // three levels deep.
      var versionsFolder = new DirectoryInfo(context.InstallationPath);

      // POST 7.10.1 Backup Path is -> 64Bit Server//client/trunk/Expert Estimation/Server/{VersionNumber}
      // POST 7.10.1 Backup BACK from Server Folder -> Server {VersionNumber}
      // POST 7.10.1 Backup Folder -> 64Bit Server/client/trunk/Backup/Expert Estimation/Server

      var backupFolder = Path.Combine(versionsFolder.Parent.Parent.Parent.FullName, "Backup", "Expert Estimation", "Server");

      context.Reporter.ReportWithoutProgress("Looking in {0} for previous server versions.".FormatWith(backupFolder));

      if (Directory.Exists(backupFolder) == true)
      {
        var previousVersionsFolder = new DirectoryInfo(backupFolder);

        // GetDirectories runs once. The ordering is lazy, though, so Any, Count and FirstOrDefault
        // each re-sort the same array. The most recently written folder comes first.
        var previousServerDirectoryInfos = previousVersionsFolder.GetDirectories()
                                                .OrderByDescending(d => d.LastWriteTime);

        if (!previousServerDirectoryInfos.Any())
        {
          context.Reporter.ReportWithoutProgress("No Previous Versions - Must be fresh install");
          return;
        }

        context.Reporter.ReportWithoutProgress($"{previousServerDirectoryInfos.Count()} previous versions found.");

        // Sorting should put latest version at top of the list - so the function does what it says on the tin
        var latestDirectoryInfo = previousServerDirectoryInfos.FirstOrDefault();

        if (latestDirectoryInfo == null)
        {
          context.Reporter.ReportWithoutProgress("Previous version folder was not found. Must be fresh install.");
          return;
        }

        // A newest backup not created today, by local date, is treated as unrelated to this
        // install, and nothing is exported.
        if (latestDirectoryInfo.CreationTime.Date != DateTime.Today)
        {
          context.Reporter.ReportWithoutProgress("Most recent version folder was not created today - no forced export required.");
          return;
        }

        var latestVersionFolderName = latestDirectoryInfo.Name;

        context.Reporter.ReportWithoutProgress("Previous version found : {0}".FormatWith(latestVersionFolderName));

        // This is a substring match, so any name containing "1.1.83" qualifies. Other folders
        // return here without a report.
        if (!latestDirectoryInfo.Name.Contains("1.1.83"))
        {
          return;
        }
        context.Reporter.ReportWithoutProgress("The previous version folder was in the 8300 range.");

        var successfullyReplacedDomainLibrary = false;

        // Embedded Domain libraries exist only for 8338 and 8372. The chosen one overwrites the
        // backup's own copy.
        if (latestDirectoryInfo.Name.Contains("1.1.8338"))
        {
          successfullyReplacedDomainLibrary = ReplaceDomainLibrary(latestDirectoryInfo, PreviousVersionLibraries.Calretec_ExpertEstimation_Domain_1_1_8338_0);
        }
        else if (latestDirectoryInfo.Name.Contains("1.1.8372"))
        {
          successfullyReplacedDomainLibrary = ReplaceDomainLibrary(latestDirectoryInfo, PreviousVersionLibraries.Calretec_ExpertEstimation_Domain_1_1_8372_0);
        }
        else
        {
          context.Reporter.ReportWithoutProgress("The most recent version folder is an 8300 range taht was not considered production ready. No export will be performed.");
          return;
        }

        // If the library swap failed, the export is never started, because the unpatched version
        // would be run.
        if (successfullyReplacedDomainLibrary == false)
        {
          context.Reporter.ReportWithoutProgress("Could not successfully replace the library in " + latestDirectoryInfo.Name + ".");
          return;
        }

        PerformExportFromPreviousVersion(latestDirectoryInfo);
      }
    }

    /// <summary>
    /// Returns false instead of throwing when the Domain dll is missing or any file operation
    /// fails. Failures are logged.
    /// </summary>
    private bool ReplaceDomainLibrary(DirectoryInfo previousVersionFolder, byte[] newLibraryData)
    {
      try
      {
        var domainLibraryPath = Path.Combine(previousVersionFolder.FullName, "Calretec.ExpertEstimation.Domain.dll");
        var newPreviousDomainLibraryPath = Path.Combine(previousVersionFolder.FullName, "Old.Calretec.ExpertEstimation.Domain.dll");
        if (!File.Exists(domainLibraryPath))
        {
          return false;
        }

        // The original is kept beside the new one as "Old.…". If that file already exists, Move
        // throws and this returns false before anything is written.
        File.Move(domainLibraryPath, newPreviousDomainLibraryPath);
        File.WriteAllBytes(domainLibraryPath, newLibraryData);
      }
      catch (Exception e)
      {
        Log.Error(e, "An error occurred whilst replacing the domain libraries");
        return false;
      }
      return true;
    }

    private void PerformExportFromPreviousVersion(DirectoryInfo latestDirectoryInfo)
    {
      // Runs the backed-up version's own server with /export /interactive, elevated, and blocks
      // until it exits.
      using (var exportProcess = CreateServerProcess(latestDirectoryInfo.FullName, "/export /interactive"))
      {
        try
        {
          exportProcess.Start();
          exportProcess.WaitForExit();

          int exitCode = exportProcess.ExitCode;

          // Exit codes 2 and 1 throw out of OnPostInstall. Every other code, including 0, counts
          // as success.
          if (exitCode == 2)
          {
            throw new Exception("Interactive mode with a redirected input is not supported.\r\nProduct Selector may have been run with redirected input. Contact Product Support for assistance.".FormatWith(exitCode));
          }

          if (exitCode == 1)
          {
            throw new Exception("Unhandled Exception - See Product Selector Logs for more details. Contact Product Support for assistance.".FormatWith(exitCode));
          }
        }
        catch (Win32Exception)
        {
          // Silenced if this exception is thrown - occurs if the users hits NO on the 
          // UAC dialog (also means that no further attempts to upgrade should be made) - so just continue
        }
      }
    }
  }
}
