/*
 * Shared base for install actions that launch the server executable found in a version folder.
 */
namespace Calretec.ExpertEstimation.Server.Install
{
  using System.Diagnostics;
  using System.IO;

  using Calretec.ProductSelector.InstallerContracts;

  public class ImportExportInstallAction : InstallAction
  {
    protected static Process CreateServerProcess(string path, string args)
    {
      // The process is not started here; callers start it, wait for it and dispose it. The runas
      // verb requests elevation.
      return new Process()
      {
        StartInfo =
        {
          FileName = Path.Combine(path, "Calretec.ExpertEstimation.Server.exe"),
          Arguments = args,
          CreateNoWindow = true,
          WindowStyle = ProcessWindowStyle.Hidden,
          Verb = "runas"
        }
      };
    }
  }
}
