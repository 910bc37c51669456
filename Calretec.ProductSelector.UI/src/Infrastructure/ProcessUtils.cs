/*
 * Opens a URL with the shell's registered handler. Failures are logged and shown to the user in a
 * message box, and nothing is thrown to the caller.
 */
using DevExpress.Xpf.Core;
using Serilog;
using System;
using System.Diagnostics;
using System.Windows;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    public static class ProcessUtils
    {
        public static void OpenUrl(string url)
        {
            var info = new ProcessStartInfo(url)
            {
                UseShellExecute = true,
                Verb = "open"
            };

            try
            {
                // Process.Start may return null when the shell hands the request to an existing
                // process. A using block on null is allowed, so this still disposes any handle it
                // gets.
                using (Process.Start(info))
                {   // Yep, we don't need to do much here, just start process;
                }
            }
            catch (Exception e)
            {
                Log.Logger.Error(e, $"[ProcessUtils][OpenUrl] Could not open url - {url}.");
                DXMessageBox.Show($"Could not open url - {url}", "Error Opening Url", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
