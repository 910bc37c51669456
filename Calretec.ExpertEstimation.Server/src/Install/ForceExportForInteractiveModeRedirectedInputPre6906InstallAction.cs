namespace Calretec.ExpertEstimation.Server.Install
{
  using System;
  using System.ComponentModel;
  using System.IO;
  using System.Linq;
  using Calretec.ExpertEstimation.Extensions;
  using Calretec.ProductSelector.InstallerContracts;

  /// <summary>
  /// An install action that is responsible for a forced export of data from previous server versions up to 6906.
  /// </summary>
  public class ForceExportForInteractiveModeRedirectedInputPre6906InstallAction : ImportExportInstallAction
  {
    public override int PostInstallExecutionOrder
    {
      get
      {
        // It was decided that this action would run first (i.e. before the CustomExportFor8300VersionsInstallAction which deals with 8300 upgrade paths)
        return 0;
      }
    }

    /// <summary>
    /// Forces an export from the newest backup when it was created today, is numbered 6906 or
    /// lower, and no export files exist yet. This runs before the 8300 action.
    /// </summary>
    public override void OnPostInstall(InstallActionContext context)
    {
      // InstallationPath must be set and at least three levels deep, because the root is found
      // three parents up.
      var versionsFolder = new DirectoryInfo(context.InstallationPath);

      context.Reporter.ReportWithoutProgress("Installing into {0}".FormatWith(context.InstallationPath));

      // This root holds both the Backup folder and the Exports folder checked below.
      var winClient = versionsFolder.Parent.Parent.Parent;

      // POST 7.10.1 Backup Path is -> 64Bit Server//client/trunk/Expert Estimation/Server/{VersionNumber}
      // POST 7.10.1 Backup BACK from Server Folder -> Server {VersionNumber}
      // POST 7.10.1 Backup Folder -> 64Bit Server/client/trunk/Backup/Expert Estimation/Server

      var backupFolder = Path.Combine(winClient.FullName, "Backup", "Expert Estimation", "Server");

      context.Reporter.ReportWithoutProgress("Looking in {0} for previous server versions.".FormatWith(backupFolder));

      if (Directory.Exists(backupFolder) == true)
      {
        var previousVersionsFolder = new DirectoryInfo(backupFolder);

        // The ordering is lazy, so each of Any, Count and FirstOrDefault re-sorts the same
        // directory array, newest write first.
        var previousServerDirectoryInfos = previousVersionsFolder.GetDirectories()
                                                .OrderByDescending(d => d.LastWriteTime);

        if (!previousServerDirectoryInfos.Any())
        {
          context.Reporter.ReportWithoutProgress("No Previous Versions - Must be fresh install");
          return;
        }

        context.Reporter.ReportWithoutProgress("{0} previous versions found.".FormatWith(previousServerDirectoryInfos.Count()));

        // Sorting should put latest version at top of the list - so the function does what it says on the tin
        var latestDirectoryInfo = previousServerDirectoryInfos.FirstOrDefault();

        if (latestDirectoryInfo == null)
        {
          context.Reporter.ReportWithoutProgress("Previous version folder was not found. Must be fresh install.");
          return;
        }

        // Only a backup created today, by local date, is considered. An older one returns without
        // exporting.
        if (latestDirectoryInfo.CreationTime.Date != DateTime.Today)
        {
          context.Reporter.ReportWithoutProgress("Most recent version folder was not created today - no forced export required.");
          return;
        }

        // Characters 11 to 14 of this name are parsed as the version. "6906" or below proceeds,
        // while "6907" or non-digits stop. A name shorter than 15 characters makes Substring throw
        // ArgumentOutOfRangeException.
        var latestVersionFolderName = latestDirectoryInfo.Name;

        context.Reporter.ReportWithoutProgress("Previous version found : {0}".FormatWith(latestVersionFolderName));

        // Really assumes that old version numbers were in format {VersionNumber}.{StubNumber} which should have been true how the values were generated from the old installer.

        if (!int.TryParse(latestVersionFolderName.Substring(11, 4), out int version) || version > 6906)
        {
          context.Reporter.ReportWithoutProgress("latest directory isn't from a version number less than 6906 {0}".FormatWith(latestVersionFolderName.Substring(11, 4)));
          return;
        }

        // Any file already in Exports means an export has run, so it is skipped. A missing or
        // empty folder still proceeds.
        var exportsFolder = Path.Combine(winClient.FullName, "Expert Estimation", "Exports");
        if (Directory.Exists(exportsFolder))
        {
          var directoryInfo = new DirectoryInfo(exportsFolder);
          var fileInfos = directoryInfo.GetFiles();
          if (fileInfos.Any())
          {
            context.Reporter.ReportWithoutProgress("Exports folder already contains export files - no need to export again.");
            return;
          }
          else
          {
            context.Reporter.ReportWithoutProgress("Export folder does not contain files already. Either the previous database contained no projects, or no projects were exported.");
          }
        }
        else
        {
          context.Reporter.ReportWithoutProgress("Export folder does not exist. Either the previous database contained no projects, or no projects were exported.");
        }

        context.Reporter.ReportWithoutProgress("Previous version eligible for forced export.".FormatWith(latestVersionFolderName));

        // Runs the same elevated export as the 8300 action. Exit codes 1 and 2 throw, and other
        // codes pass.
        using (var exportProcess = CreateServerProcess(latestDirectoryInfo.FullName, "/export /interactive"))
        {
          try
          {
            exportProcess.Start();
            exportProcess.WaitForExit();

            int exitCode = exportProcess.ExitCode;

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
      else
      {
        // No Backup folder at all is taken to mean a fresh install, so no export runs.
        context.Reporter.ReportWithoutProgress("Previous server versions don't exist. Must be fresh install");
      }
    }
  }
}
