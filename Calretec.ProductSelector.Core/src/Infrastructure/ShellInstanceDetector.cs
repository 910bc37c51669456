/*
 * Looks for running Shell UI processes and, if any exist, builds a message asking for them to be
 * closed. For administrators the message also names the Windows users of the sessions that run
 * them. Any exception is logged and reported as nothing detected, the same result as when no Shell
 * is running.
 */
using System;
using System.Diagnostics;
using System.Linq;

using Serilog;

namespace Calretec.ProductSelector.Core.Infrastructure;

public class ShellInstanceDetector : IShellInstanceDetector
{
  private readonly IUserAccessControl _userAccessControl;

  public ShellInstanceDetector(
    IUserAccessControl userAccessControl
  )
  {
    _userAccessControl = userAccessControl;
  }

  /// <summary>
  /// Detect Shell application instance process
  /// </summary>
  public (bool Detect, string Message) DetectShellInstances()
  {
    try
    {
      Process[] shellProcesses = Process.GetProcessesByName("Calretec.ExpertEstimation.Shell.UI");

      // No process with that name means (false, empty message).
      if (shellProcesses.Length == 0)
        return (false, string.Empty);

      string runningInstanceMessage = $"There are {shellProcesses.Length} instance(s) of the Shell currently running.";

      if (_userAccessControl.IsUserAdministrator())
      {
        // Session IDs are de-duplicated and sorted, so three processes in sessions 2, 1 and 2
        // produce two user names, session 1's first.
        int[] sessionIds = shellProcesses.Select(p => p.SessionId).Distinct().OrderBy(s => s).ToArray();

        string usersFound = string.Empty;

        foreach (int sessionId in sessionIds)
        {
          WindowsSessionInformation windowsSession = new(sessionId);

          // The first name is taken as is; later names are joined with ", ".
          usersFound = usersFound.Length > 0 ? usersFound + ", " + windowsSession.UserName : windowsSession.UserName;
        }

        runningInstanceMessage += Environment.NewLine + "The user(s) are '" + usersFound + "'.";
      }

      runningInstanceMessage += Environment.NewLine + "Please close all instance(s) before trying again.";

      return (true, runningInstanceMessage);
    }
    catch (Exception ex)
    {
      Log.Logger.Error(ex, "[ShellInstanceDetector][DetectShellInstances] Error");

      return (false, string.Empty);
    }
  }
}
