/*
 * Reads and restores a WPF window's position and state through the Win32 GetWindowPlacement and
 * SetWindowPlacement calls, using the window's native handle. Both paths stop early when the
 * window has no handle yet. Restoring adjusts the structure first and logs any exception instead
 * of throwing.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.WindowsLayout
{
    /// <summary>
    /// Mirrors the Win32 RECT layout of four 32-bit edges in left, top, right, bottom order, so
    /// field order must stay as is for marshalling.
    /// </summary>
    [Serializable]
    public struct Rect
    {
        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    public static class WindowLocation
    {
        private const int SwShownormal = 1;
        private const int SwShowminimized = 2;

        // from Windows API
        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WindowPlacement lpwndpl);

        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, out WindowPlacement lpwndpl);

        public static bool TryGetPlacement(Window window, out WindowPlacement? windowPlacement)
        {
            var handle = new WindowInteropHelper(window).Handle;
            windowPlacement = null;
            // A window gets a handle only once its native window is created; before that, no
            // placement can be read.
            if (handle == IntPtr.Zero)
            {
                return false;
            }

            var result = GetWindowPlacement(handle, out var outPlacement);

            // windowPlacement stays null whenever false is returned.
            if (result)
            {
                windowPlacement = outPlacement;
            }

            return result;
        }

        public static void LoadWindowPlacement(Window window, WindowPlacement windowPlacement)
        {
            try
            {
                var handle = new WindowInteropHelper(window).Handle;
                if (handle == IntPtr.Zero)
                {
                    return;
                }

                // SetWindowPlacement expects length to hold the structure's size, so it is set
                // here regardless of the stored value.
                windowPlacement.length =  Marshal.SizeOf(typeof(WindowPlacement));

                windowPlacement.flags = 0;
                // A window saved while minimized is restored in its normal state rather than
                // reopening minimized; any other show state is kept.
                windowPlacement.showCmd = (windowPlacement.showCmd == SwShowminimized ? SwShownormal : windowPlacement.showCmd);
                // The return value is not checked, so a failed call is silent.
                SetWindowPlacement(handle, ref windowPlacement);
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a failed restore leaves the window where it
                // already is.
                Log.Error(e, "[WindowLocation] Unable to restore window placement");
                
            }
        }
    }
}
