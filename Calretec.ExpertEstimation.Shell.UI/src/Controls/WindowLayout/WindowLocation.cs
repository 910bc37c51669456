/*
 * Saves and restores a WPF window's position and state through the Win32 Get/SetWindowPlacement
 * calls, storing the structure in WindowPreferences through UserStore. Both calls need the
 * window's native handle. WindowInteropHelper.Handle is zero until that handle exists, and the
 * return values of the native calls are ignored.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

using Calretec.ExpertEstimation.Shell.UI.Models;

using Serilog;

namespace Calretec.ExpertEstimation.Shell.UI.Controls.WindowLayout
{
    public static class WindowLocation
    {
        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WindowPlacement lpwndpl);

        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, out WindowPlacement lpwndpl);


        public static void LoadWindowPlacement(Window window)
        {
            try
            {
                // If nothing has been saved yet, the method returns and the window keeps its
                // default placement. Any failure is logged rather than thrown.
                var preferences = UserStore.Get<WindowPreferences>(bypassCache: false);
                if (preferences?.Placement == null)
                {
                    return;
                }

                var wp = preferences.Placement.Value;
                // Win32 requires length to equal the structure size; flags are cleared so that no
                // stored flag is reapplied.
                wp.length = Marshal.SizeOf(typeof(WindowPlacement));
                wp.flags = 0;
                // A placement saved while minimized is restored as normal, so the window never
                // reopens minimized.
                wp.showCmd = (wp.showCmd == SwShowminimized ? SwShownormal : wp.showCmd);

                var hwnd = new WindowInteropHelper(window).Handle;
                SetWindowPlacement(hwnd, ref wp);
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"[{nameof(WindowLocation)}][{nameof(LoadWindowPlacement)}] Unable to set existing position");
            }
        }

        /// <summary>
        /// Unlike Load, this method has no try/catch. It replaces only Placement in the stored
        /// preferences and keeps their other fields.
        /// </summary>
        public static void SaveWindowPlacement(Window window)
        {
            GetWindowPlacement(new WindowInteropHelper(window).Handle, out var wp);

            var preferences = UserStore.Get<WindowPreferences>(bypassCache: false);
            preferences.Placement = wp;
            UserStore.Save(preferences);
        }


        /// <summary>
        /// These are the Win32 SW_SHOWNORMAL and SW_SHOWMINIMIZED show-command values.
        /// </summary>
        private const int SwShownormal = 1;
        private const int SwShowminimized = 2;
    }
}
