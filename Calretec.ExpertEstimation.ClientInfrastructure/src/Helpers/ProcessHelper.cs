/*
 * Brings the current process's main window to the foreground through user32 calls, skipping the
 * call when that window is already in front.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public class ProcessHelper
{
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool SetForegroundWindow(System.IntPtr hWnd);
    [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
    public static extern System.IntPtr GetForegroundWindow();

    /// <summary>
    /// Uses Process.MainWindowHandle as the target. Windows can decline the switch under its
    /// foreground rules.
    /// </summary>
    public static void SetFocusCurrentApp()
    {
        var currentProcess = Process.GetCurrentProcess();
        var thisProcessHandle = currentProcess.MainWindowHandle;
        var activatedHandle = GetForegroundWindow();
        if (activatedHandle != thisProcessHandle)
        {
            SetForegroundWindow(thisProcessHandle);
        }
    }
}
